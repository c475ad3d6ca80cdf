/*
 * On load, activates the character at the selected index and disables every Sword-tagged object
 * whose name, parsed as an integer, differs from the selected weapon id.
 */
using UnityEngine;

public class CharacterActivation : MonoBehaviour
{
    public GameObject[] characters;

    private void Awake()
    {
        CharacterSelected characterSelected = FindObjectOfType<CharacterSelected>();
        characters[characterSelected.character].SetActive(true);

        GameObject[] allWeapons = GameObject.FindGameObjectsWithTag("Sword");

        for (int i = 0; i < allWeapons.Length; i++)
        {
            if (int.Parse(allWeapons[i].name) != characterSelected.weapon)
            {
                allWeapons[i].SetActive(false);
            }
        }




    }


}
