/*
 * Keeps static shadow and stage counters for the session, unlocks achievements as the shadow count
 * passes thresholds, and posts both counts to leaderboards before zeroing them on restart.
 * Instance is only set in Start, so callers such as UIScript need that to have run.
 */
using UnityEngine;

// class that saves the counter that will be submited and the values of unlockables

public class ManagerScript : MonoBehaviour
{
    public int [] shadowsToUnlock;
    public static ManagerScript Instance { get; private set; }
    public static int LevelCounter { get; private set; }   
    public static int ShadowCounter { get; private set; }

    // Use this for initialization
    void Start()
    {        
        Instance = this;
    }

    public void IncrementShadowCounter()
    {
        ShadowCounter++;

        // Each threshold is checked again on every increment, so Unlock is called again for every
        // shadow past it; shadowsToUnlock needs at least four entries.
        if (ShadowCounter >= shadowsToUnlock[0])
        {
            UIScript.Instance.Unlock(0);
        }

        if (ShadowCounter >= shadowsToUnlock[1])
        {
            UIScript.Instance.Unlock(1);
        }

        if (ShadowCounter >= shadowsToUnlock[2])
        {
            UIScript.Instance.Unlock(2);
        }

        if (ShadowCounter >= shadowsToUnlock[3])
        {
            UIScript.Instance.Unlock(3);
        }
    }

    public void IncrementStageCounter()
    {
        LevelCounter++;
    }

    public int GetCounter(string id)
    {
        // An id other than "shadow" or "stage" returns 0.
        int myInt = 0;

        if (id == "shadow")
        {
            myInt = ShadowCounter;
        }

        if (id == "stage")
        {
            myInt = LevelCounter;
        }
        return myInt;
    }

    public void RestartGame()
    {
        PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ID_SHADOWS", ShadowCounter);
        PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ID_STAGES", LevelCounter);
        LevelCounter = 0;
        ShadowCounter = 0;
    }
}
