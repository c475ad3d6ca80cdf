/*
 * Renames its GameObject in Awake, ahead of Start-time lookups by name.
 */
using UnityEngine;

public class Name : MonoBehaviour
{
    public string name;

    void Awake()
    {
        this.gameObject.name = name;
    }
}
