/*
 * Holds a level's enemy spawn points and hides its exit point until its waves are cleared.
 */
using UnityEngine;

public class Level : MonoBehaviour
{

    public Transform[] spawnPositions;
    public GameObject NextLevelPoint;
    void Start()
    {
        NextLevelPoint.SetActive(false);
    }

}
