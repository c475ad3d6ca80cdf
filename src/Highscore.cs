/*
 * Component that exposes one public method, UpdateScores.
 */
using UnityEngine;
using UnityEngine.UI;

public class Highscore : MonoBehaviour {

    public void UpdateScores()
    {
   
    }

}
