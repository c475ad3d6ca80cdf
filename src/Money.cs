using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's crystals, gems and owned heroes and weapons, read from the saves on Awake, and
/// whether the intro was already seen this session.
/// </summary>
public class Money : MonoBehaviour {

    public int money;
    public int gems;
    public bool intro;

    public List<int> unlockedCharacters;
    public List<int> unlockedWeapons;

	void Awake () {
        money = PlayerPrefs.GetInt("crystal");
        gems = PlayerPrefs.GetInt("gem");

        // Hero 0 and weapon 0 are always owned; the others by their "c" and "w" saves.
        unlockedCharacters = new List<int>();
        for (int i = 0; i < 17; i++)
        {
            if (i == 0 || PlayerPrefs.GetInt("c" + i) == 1)
            {
                unlockedCharacters.Add(i);
            }
        }
        unlockedWeapons = new List<int>();
        for (int i = 0; i < 11; i++)
        {
            if (i == 0 || PlayerPrefs.GetInt("w" + i) == 1)
            {
                unlockedWeapons.Add(i);
            }
        }
    }
}
