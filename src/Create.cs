/*
 * Spawns the prefab at the given index at this object's position, unrotated.
 */
using UnityEngine;

public class Create : MonoBehaviour {
    public GameObject[] objects;
    public void CreateObject (int id)
    {
        Instantiate(objects[id], transform.position, Quaternion.identity);
    }
}
