/*
 * Checks the rules behind the scenarios through the same World host: shop prices and ownership,
 * saves read at boot, the high score, what happens without gems, wave sizes against a level, death
 * sounds and drop chance, and item uses. Most tests change a field or a saved value before Play or
 * Reboot, so the game starts from a chosen state.
 */
using System.Threading;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : World
{
    [Fact]
    public void Shop_charges_only_what_is_owed_and_confirms_only_what_is_owned()
    {
        PlayerPrefs.SetInt("crystal", 25);
        Reboot();
        Enter();
        Do("click Heroes");
        Do("wait 0.1");
        Do("click Next");
        Do("click Next");
        // Twenty-five crystals cannot pay for hero 2: the gem window opens, and neither the money
        // nor the c2 flag changes.
        Do("click UnlockHero2");
        Assert.NotNull(Obj("GemWindow"));
        Assert.Equal(25, Find<Money>().money);
        Assert.Equal(0, PlayerPrefs.GetInt("c2"));
        // Money is raised in memory only, so the saved crystals after the purchase read 1000 - 170
        // = 830.
        Find<Money>().money = 1000;
        // Fourteen more Next presses reach the last hero, where Next is hidden.
        for (int i = 0; i < 14; i++)
        {
            Do("click Next");
        }
        Assert.Null(Obj("Next"));
        Do("click UnlockHero15");
        Assert.Equal(1, PlayerPrefs.GetInt("c16"));
        Assert.Equal(0, PlayerPrefs.GetInt("c15"));
        Assert.Equal(1000 - 170, PlayerPrefs.GetInt("crystal"));
        Do("click Confirm");
        Do("click Next");
        Do("click Confirm");
        // Confirming the hero and then a weapon loads scene 2 within 1.5 seconds, where nine Next
        // presses reach UnlockWeapon9, which writes w10.
        Do("wait 1.5");
        Assert.Equal(2, Engine.sceneIndex);
        for (int i = 0; i < 9; i++)
        {
            Do("click Next");
        }
        Do("click UnlockWeapon9");
        Assert.Equal(1, PlayerPrefs.GetInt("w10"));
        Assert.Equal(0, PlayerPrefs.GetInt("w9"));
    }

    [Fact]
    public void Saves_are_read_at_boot_and_the_highscore_only_rises()
    {
        PlayerPrefs.SetInt("c3", 1);
        PlayerPrefs.SetInt("w2", 1);
        PlayerPrefs.SetInt("highscore", 5);
        Reboot();
        // Flags c3 and w2 are read at boot into the unlocked lists, next to the 0 that is always
        // listed.
        Assert.Equal(new[] { 0, 3 }, Find<Money>().unlockedCharacters);
        Assert.Equal(new[] { 0, 2 }, Find<Money>().unlockedWeapons);
        Enter();
        LevelProgression level = Play();
        HPHandler hp = Find<HPHandler>();
        level.points = 4f;
        level.LvlsPast = 2;
        hp.GameOver();
        // A second GameOver adds nothing: crystals stay 4, and the highscore stays 5, since 2
        // passed levels do not beat it.
        hp.GameOver();
        Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
        Assert.Equal(4, PlayerPrefs.GetInt("crystal"));
        // After Ressurect, a GameOver with six passed levels raises the highscore to 6.
        hp.Ressurect(false);
        level.LvlsPast = 6;
        level.points = 6f;
        hp.GameOver();
        Assert.Equal(6, PlayerPrefs.GetInt("highscore"));
        Assert.Equal(6, PlayerPrefs.GetInt("crystal"));
    }

    [Fact]
    public void Without_gems_converting_and_reviving_open_the_IAP_window_and_spend_nothing()
    {
        Enter();
        Find<ShowWindows>().GemToCrystal();
        Do("wait 0.1");
        // With no gems, Convert and Revive both open the purchase window instead; the revive also
        // leaves the game paused, health at 0 and GameOverUI shown.
        Do("click Convert");
        Assert.NotNull(Obj("IAPWindow"));
        Assert.Equal(0, Find<Money>().money);
        Do("click Close");
        Play();
        PlayerStats.curHp = 0f;
        Do("wait 2.5");
        Do("click Revive");
        Assert.NotNull(Obj("IAPWindow"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, PlayerStats.curHp);
        Assert.True(Find<HPHandler>().GameOverUI.activeSelf);
    }

    [Fact]
    public void A_level_as_big_as_a_wave_spawns_it_once_and_a_bigger_one_further_waves()
    {
        Enter();
        LevelProgression level = Play();
        // Set after Play, these sizes only take effect from the next level: four enemies spawn,
        // and once they die the portal shows; on the later level, four more come after the kill
        // and the portal stays hidden.
        level.initialEnemies = 4;
        level.enemiesAdd = 4;
        level.NextLevel();
        Do("wait 0.1");
        Assert.Equal(4, level.AliveEnemies.Count);
        KillAll();
        Do("wait 1.2");
        Assert.Empty(level.AliveEnemies);
        Assert.True(level.level.NextLevelPoint.activeSelf);
        level.NextLevel();
        Do("wait 0.1");
        KillAll();
        Do("wait 1.2");
        Assert.Equal(4, level.AliveEnemies.Count);
        Assert.False(level.level.NextLevelPoint.activeSelf);
    }

    [Fact]
    public void Enemy_deaths_play_both_sounds_and_drop_power_ups_only_below_the_chance()
    {
        Enter();
        // With drop chance 0, no power-up appears; thirty Die calls, a few milliseconds apart in
        // real time, print both death sounds at least once.
        Find<LevelProgression>().Warrior.GetComponent<Enemy>().dropChance = 0f;
        Play();
        Enemy enemy = Find<Enemy>();
        for (int i = 0; i < 30; i++)
        {
            enemy.Die();
            Thread.Sleep(3);
        }
        Assert.True(Logged("sound enemydeath1") > 0 && Logged("sound enemydeath2") > 0);
        KillAll();
        Do("wait 1.2");
        Assert.Null(Find<Enemy>());
        Assert.Null(Obj("PowerUp(Clone)"));
    }

    [Fact]
    public void An_item_spends_a_use_each_use_and_a_held_slot_is_not_replaced()
    {
        Enter();
        Find<LevelProgression>().initialEnemies = 0;
        Play();
        Equipment equipment = Find<Equipment>();
        // Four Ice clicks leave item 5 held, and a power-up picked up meanwhile does not replace
        // it; the fifth click empties the slot and removes the Ice button.
        equipment.actualItem = 5;
        equipment.ReplaceUses();
        for (int i = 0; i < 4; i++)
        {
            Do("click Ice");
        }
        Assert.Equal(5, equipment.actualItem);
        Object.Instantiate(Find<LevelProgression>().Warrior.GetComponent<Enemy>().powerUp, Player.transform.position, Quaternion.identity);
        Do("wait 0.2");
        Assert.Equal(5, equipment.actualItem);
        Do("click Ice");
        Assert.Equal(0, equipment.actualItem);
        Assert.Null(Obj("Ice"));
    }
}
