/*
 * Drives a two-step selection screen: the player first picks a character, then a weapon, and Next
 * and Previous step an index while Update glides the camera toward the matching position each
 * frame. Update also shows or hides the navigation arrows and the unlock button for the item on
 * screen, using the unlocked lists kept in the Money component. Confirm accepts only unlocked
 * items, stores them in the CharacterSelected object and switches from character to weapon mode.
 * Confirming a weapon starts a timer that loads scene 1. UnlockCharacter and UnlockWeapon spend
 * crystals and persist each purchase through PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Linq;

public class CharacterSelection : MonoBehaviour{

    /// <summary>
    /// Found at Start; receives the confirmed character and weapon indices.
    /// </summary>
    public CharacterSelected character;
    public int gameplaySceneId;

    /// <summary>
    /// Indexes characterPositions and unlockCharButtons; 0 is the first character.
    /// </summary>
    public int actualCharacter;
    public int maxCharacters;

    public int actualWeapon;
    public int maxWeapons;

    /// <summary>
    /// True while choosing a character and false once one is confirmed; it selects which index,
    /// camera position and button set Update and the public methods use.
    /// </summary>
    public bool characterSelect = true;

    public Vector3[] characterPositions, weaponPositions;
    public Transform cameraTransform;

    public float smoothTime;

    public Vector3 characterCamRotation, swordCamRotation;

    /// <summary>
    /// Set by confirming a weapon; while true, Update adds frame time to timeTemp until
    /// timeToSkipScene is reached.
    /// </summary>
    bool startSkip = false;
    public float timeToSkipScene;
    float timeTemp;

    public GameObject next, previous;

    /// <summary>
    /// Unlock buttons and prices are indexed by item id, except that character 16 reuses slot 15
    /// and weapon 10 reuses slot 9.
    /// </summary>
    public GameObject[] unlockCharButtons, UnlockWeaponButtons;

    public int[] characterPrices;
    public int[] weaponPrices;

    Money money;
    public Text moneytxt;
    // Use this for initialization
    void Start () {
        // Both lookups take the first matching object in the loaded scenes; Update and the unlock
        // methods read money on every call.
        character = FindObjectOfType<CharacterSelected>();
        characterSelect = true;

        money = FindObjectOfType<Money>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Refreshed every frame so purchases and gem conversions show at once.
        moneytxt.text = money.money.ToString();
        if (characterSelect)
        {
            cameraTransform.rotation = Quaternion.Euler(characterCamRotation);
            // A lerp with a fixed factor covers that fraction of the remaining distance per frame;
            // with smoothTime 0.1 the camera moves 10% closer each frame and eases into place.
            cameraTransform.position = Vector3.Lerp(cameraTransform.position, characterPositions[actualCharacter], smoothTime);
        }
        else
        {
            cameraTransform.rotation = Quaternion.Euler(swordCamRotation);
            cameraTransform.position = Vector3.Lerp(cameraTransform.position, weaponPositions[actualWeapon], smoothTime);
        }

        //show and hide buttons based on position and unlock item on screen
        //then on unlock buttons
        if (characterSelect)
        {
            // Arrows hide at the ends of the range; with maxCharacters 5, previous is hidden at 0
            // and next at 4.
            if (actualCharacter == 0)
            {
                previous.SetActive(false);
            }
            else
            {
                previous.SetActive(true);
            }

            if (actualCharacter == maxCharacters-1)
            {
                next.SetActive(false);
            }
            else
            {
                next.SetActive(true);
            }

            // Character 16 shares button 15, which is shown only while 16 is on screen and still
            // locked.
            if (actualCharacter == 16 && !money.unlockedCharacters.Contains(16))
            {
                unlockCharButtons[15].SetActive(true);
            }
            else
            {
                unlockCharButtons[15].SetActive(false);
            }
            for (int i = 0; i < unlockCharButtons.Length; i++)
            {
                // Skipping the loop for character 16 keeps it from hiding button 15 again; for any
                // other character, only the button of the current index can be visible, and only
                // while that character is locked.
                if (actualCharacter != 16)
                {
                    if (actualCharacter == i)
                    {
                        if (!money.unlockedCharacters.Contains(i))
                        {
                            unlockCharButtons[i].SetActive(true);
                        }
                        else
                        {
                            unlockCharButtons[i].SetActive(false);
                        }
                    }
                    else
                    {
                        unlockCharButtons[i].SetActive(false);
                    }
                }
                
            }
        }
        else
        {
            if (actualWeapon == 0)
            {
                previous.SetActive(false);
            }
            else
            {
                previous.SetActive(true);
            }

            if (actualWeapon == maxWeapons -1)
            {
                next.SetActive(false);
            }
            else
            {
                next.SetActive(true);
            }

            // Weapon 10 likewise shares button 9 and follows the same shown-only-while-locked
            // rule.
            if (actualWeapon == 10 && !money.unlockedWeapons.Contains(10))
            {
                UnlockWeaponButtons[9].SetActive(true);
            }
            else
            {
                UnlockWeaponButtons[9].SetActive(false);
            }
            for (int i = 0; i < UnlockWeaponButtons.Length; i++)
            {
                if (actualWeapon != 10)
                {
                    if (actualWeapon == i)
                    {
                        if (!money.unlockedWeapons.Contains(i))
                        {
                            UnlockWeaponButtons[i].SetActive(true);
                        }
                        else
                        {
                            UnlockWeaponButtons[i].SetActive(false);
                        }
                    }
                    else
                    {
                        UnlockWeaponButtons[i].SetActive(false);
                    }
                }
            }
        }

        if (startSkip)
        {
            timeTemp += Time.deltaTime;
            // The scene change fires once the accumulated time reaches timeToSkipScene, so with a
            // value of 1.5 it comes 1.5 seconds after confirming.
            if(timeTemp >= timeToSkipScene)
            {
                SceneManager.LoadScene(1);
            }
        }
    }

    public void Next()
    {
        if (characterSelect)
        {
            if (actualCharacter < maxCharacters)
            {
                actualCharacter++;
            }
        }
        else
        {
            if (actualWeapon < maxWeapons)
            {
                actualWeapon++;
            }
        }
    }
    public void Previous()
    {
        if (characterSelect)
        {
            if (actualCharacter > 0)
            {
                actualCharacter--;
            }
        }
        else
        {
            if (actualWeapon > 0)
            {
                actualWeapon--;
            }
        }
    }
    public void Confirm()
    {
        // The weapon step is checked first; if the character step ran first, it would set
        // characterSelect to false and the same call would then confirm a weapon too.
        if (!characterSelect)
        {
            if (money.unlockedWeapons.Contains(actualWeapon))
            { 
                character.weapon = actualWeapon;
                startSkip = true;
            }
        }
        if (characterSelect)
        {
            if (money.unlockedCharacters.Contains(actualCharacter))
            {
                character.character = actualCharacter;
                // Switching mode makes Update move the camera toward the weapon positions on the
                // next frame.
                characterSelect = false;
            }
        }
    }

    public void UnlockCharacter(int id)
    {
        // With enough crystals, the price is deducted, the id goes into the unlocked list, the
        // flag key ("c" plus id) and the new crystal total are written, and both are saved;
        // otherwise the gem-to-crystal window opens.
        if(characterPrices[id]<= money.money)
        {
            // While character 16 is on screen, the purchase is charged at price index 15 and
            // stored as 16, matching the shared button.
            if (actualCharacter == 16)
            {
                money.money -= characterPrices[15];
                money.unlockedCharacters.Add(16);
                PlayerPrefs.SetInt("c" + 16, 1);
                PlayerPrefs.SetInt("crystal", money.money);
                PlayerPrefs.Save();
            }
            else
            {
                money.money -= characterPrices[id];
                money.unlockedCharacters.Add(id);
                PlayerPrefs.SetInt("c" + id, 1);
                PlayerPrefs.SetInt("crystal", money.money);
                PlayerPrefs.Save();
            }
            
        }
        else
        {
            FindObjectOfType<ShowWindows>().GemToCrystal();
        }
        
    }

    public void UnlockWeapon(int id)
    {
        if (weaponPrices[id] <= money.money)
        {
            // Follows the same pattern as characters, with key prefix "w" and weapon 10 charged at
            // price index 9.
            if (actualWeapon == 10)
            {
                money.money -= weaponPrices[9];
                money.unlockedWeapons.Add(10);
                PlayerPrefs.SetInt("w" + 10, 1);
                PlayerPrefs.SetInt("crystal", money.money);
                PlayerPrefs.Save();
            }
            else
            {
                money.money -= weaponPrices[id];
                money.unlockedWeapons.Add(id);
                PlayerPrefs.SetInt("w" + id, 1);
                PlayerPrefs.SetInt("crystal", money.money);
                PlayerPrefs.Save();
            }
           
        }
        else
        {
            FindObjectOfType<ShowWindows>().GemToCrystal();
        }

    }
}
