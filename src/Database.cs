/*
 * Holds two inspector-assigned prefab arrays, power items and powers, without logic.
 */
using UnityEngine;

public class Database : MonoBehaviour {
    public GameObject[] powerItems;
    public GameObject[] powers;
}
