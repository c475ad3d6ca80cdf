/*
 * Runs the loop of levels and enemy waves. StartGame hides the start UI, spawns the first wave in
 * Level0 and flies the camera to its gameplay pose, making the player vulnerable once it arrives.
 * Update watches AliveEnemies: when a started level has none left, it spawns the next wave or,
 * after the last one, shows the exit point. NextLevel picks a different level, moves the player
 * there, grows the enemy count and starts the waves again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This script must handle 3 main things, starting, updating, and generating the value of the next level
/// </summary> 
public class LevelProgression : MonoBehaviour
{
   
    //WAVE SYSTEM
    public GameObject StartUI,GameplayUI;
    public GameObject[] Levels;
    public int actualLvl;
    public int LvlsPast;
    bool startCamera;
    public Transform cam, gameplayPosition;
    public float startCameraSmooth;
    public GameObject Warrior, Mage;
    public List<Enemy> AliveEnemies;
    public Animator anim;

    public int initialEnemies;
    public int enemiesAdd;
    public int maxEnemiesSpawn;

    public float timeBetweenSpawns;
    int nextLevelEnemies;
    bool levelStart;
    public Transform[] levelCenters;
    public Level level;
    //WAVES END

    //PROGRESSION
    [HideInInspector]
    public float points;
    public Text moneyText;
    int remainingWaves;
    int warriorsSpawned;

    private void Awake()
    {
        Time.timeScale = 1;
    }
    void Start()
    {
        anim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        AliveEnemies = new List<Enemy>();
    }
    void Update()
    {
        moneyText.text = points.ToString();
        if(startCamera == true)
        {
            // A fixed Slerp factor covers that fraction of the remaining distance each frame, so
            // the camera eases in; Unity's Vector3 == compares approximately, which lets the check
            // below end the move.
            cam.position = Vector3.Slerp(cam.position, gameplayPosition.position, startCameraSmooth);
            cam.rotation = Quaternion.Slerp(cam.rotation, gameplayPosition.rotation, startCameraSmooth);
            if(cam.position == gameplayPosition.position)
            {
                startCamera = false;
                FindObjectOfType<HPHandler>().vunerable = true;
            }
        }

        if(levelStart && AliveEnemies.Count <= 0)
        {
            if(remainingWaves > 0)
            {
                remainingWaves--;
                NextWave();
            }
            if (remainingWaves <= 0 && levelStart == true)
            {
                level.NextLevelPoint.SetActive(true);
            }
        }
        if(AliveEnemies.Count != 0)
        {
            level.NextLevelPoint.SetActive(false);
        }
    }

    public void NextLevel()
    {
        //seleciona o lvl com um padrao condicional
        int selectNext = Random.Range(0, Levels.Length);
        // Rerolls until the pick differs from the current level, so Levels needs at least two
        // entries.
        while (selectNext == actualLvl)
        {
            selectNext = Random.Range(0, Levels.Length);
        }
        // The enemy total grows linearly: with initialEnemies 3, enemiesAdd 2 and LvlsPast 2 it is
        // 7; LvlsPast is read before the increment below.
        nextLevelEnemies = (initialEnemies + enemiesAdd * LvlsPast);
        actualLvl = selectNext;
        GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>().position = levelCenters[actualLvl].position;
        LvlsPast++;
        UIScript.Instance.GetPointStage();
        level = GameObject.Find("Level"+actualLvl).GetComponent<Level>();
        levelStart = false;
        // Extra waves after the first, by integer division: 10 enemies at 4 per wave give (10-1)/4
        // = 2, so three waves in all.
        remainingWaves = (nextLevelEnemies - 1) / maxEnemiesSpawn;
        NextWave();
    }

    public void NextWave()
    {
        AliveEnemies.Clear();
        //PARA EVITAR NUMEROS REPETIDOS NO MESMO LOCAL SEGUIDO
        int rng, lastRng = 0;

        int amountToSpawn = 0;
        if (nextLevelEnemies >= maxEnemiesSpawn)
        {
            amountToSpawn = maxEnemiesSpawn;
        }
        if(nextLevelEnemies < maxEnemiesSpawn)
        {
            amountToSpawn = (initialEnemies + enemiesAdd * LvlsPast);
        }
        for (int i = 0; i < amountToSpawn; i++)
        {
            //GERAÇÃO DOS PRIMEIROS INIMIGOS
            rng = Random.Range(0, level.spawnPositions.Length);
            // Rerolls so two enemies in a row never share a spawn point; lastRng starts at 0, so
            // the first enemy never uses index 0, and at least two spawn points are needed.
            while (rng == lastRng)
                rng = Random.Range(0, level.spawnPositions.Length);

            int selectEnemy; //warrior - 1, mage - 2
            // Counter values 0, 1 and 2 give warriors and 3 gives a mage, so a wave runs warrior,
            // warrior, warrior, mage and repeats.
            if (warriorsSpawned <= 2)
            {
                selectEnemy = 1;
                warriorsSpawned++;
            }
                
            else
            {
                selectEnemy = 2;
                warriorsSpawned = 0;
            }
                

            if (selectEnemy == 1)
            {
               Instantiate(Warrior, level.spawnPositions[rng].position, Quaternion.LookRotation(anim.gameObject.transform.position - level.spawnPositions[rng].position));
            }

            if (selectEnemy == 2)
            {
                Instantiate(Mage, level.spawnPositions[rng].position, Quaternion.LookRotation(anim.gameObject.transform.position - level.spawnPositions[rng].position));
            }

            lastRng = rng;

        }
        levelStart = true;
        warriorsSpawned = 0;
    }

    public void StartGame()
    {
        actualLvl = 0;
        StartUI.SetActive(false);
        GameplayUI.SetActive(true);
        LvlsPast = 0;
        // StartGame begins on Level0 with no extra waves, so Update shows the exit once that first
        // wave is gone.
        level = GameObject.Find("Level" + 0).GetComponent<Level>();
        remainingWaves = 0;
        NextWave();
        anim.SetTrigger("start");
        startCamera = true;

    }
}
