using UnityEngine.SceneManagement;
using UnityEngine;

public class UIScript : MonoBehaviour
{
    public static UIScript Instance { get; private set; }

    void Start()
    {        
        // Set in Start, so ManagerScript calls made before this see null.
        Instance = this;
    }

    // Pause Menu Trigger Event for restart level
    
    public void GetPointShadow()
    {
        // Forwards to ManagerScript, which may unlock achievements on this call.
        ManagerScript.Instance.IncrementShadowCounter();

    }
    
    public void GetPointStage()
    {
        ManagerScript.Instance.IncrementStageCounter();

    }

    public void Restart()
    {
        ManagerScript.Instance.RestartGame();
    }

    //GOOGLE GAMES START
    //UNLOCK Achievements
    public void Unlock(int id)
    {
        // Ids 0 to 9 map to the achievement constants, and any other id does nothing;
        // ManagerScript only sends 0 to 3.
        if(id == 0)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_0");
        }
        if (id == 1)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_1");
        }
        if (id == 2)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_2");
        }
        if (id == 3)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_3");
        }
        if (id == 4)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_4");
        }
        if (id == 5)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_5");
        }
        if(id == 6)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_6");
        }
        if (id == 7)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_7");
        }
        if (id == 8)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_8");
        }
        if(id == 9)
        {
            PlayGamesScript.UnlockAchievement("ACHIEVEMENT_ID_9");
        }

    }
    
    // Show Achievments Google Play
    public void ShowAchievements()
    {
        // Opens the Play Games achievements screen.
        PlayGamesScript.ShowAchievementsUI();
    }

    // Show Leaderboards Google Play
    public void ShowLeaderboards()
    {
        // Opens the Play Games leaderboards screen.
        PlayGamesScript.ShowLeaderboardsUI();
    }

    // Sign-in, Sign-out
    // Switch between Logging In and Logging Out by using the |authenticated| state   
    public void SignInCallback(bool success)
    {
        // Only logs the result; no other state changes on success or failure.
        if (success)
        {
            Debug.Log("(Lollygagger) Signed in!");
        }
        else
        {
            Debug.Log("(Lollygagger) Sign-in failed...");
        }
    }


    public void SignIn()
    {
        // Acts as a toggle: a signed-out user is asked to sign in with the consent dialog, and a
        // signed-in user is signed out.
        if (!GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Sign in with Play Game Services, showing the consent dialog
            // by setting the second parameter to isSilent=false.
            GooglePlayGames.PlayGamesPlatform.Instance.Authenticate(SignInCallback, false);
        }
        else
        {
            // Sign out of play games
            GooglePlayGames.PlayGamesPlatform.Instance.SignOut();


        }
    }

    //GOOGLE GAMES END
}
