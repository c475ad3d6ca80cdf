/*
 * Plays the game end to end through the World host, one scenario per test, with scripted steps
 * such as waits, clicks, key presses, slider moves and player moves, then checks scene objects,
 * animator states, PlayerPrefs values and printed lines. Sounds, scene loads, billing and
 * leaderboard posts are checked only as printed lines counted by Logged. Animators advance by
 * Time.deltaTime, which the stub scales by Time.timeScale, so a changed scale changes how much
 * play a wait covers. Tests that need saved values set PlayerPrefs first and then call Reboot, so
 * that boot reads them.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// One test a job of the jobs list, played through the host as a player would.
public class JobTests : World
{
    [Fact]
    public void Boot_loads_scene_1_and_keeps_audio_store_and_hero()
    {
        // A tenth of a second is expected to carry boot into scene 1 with the audio manager, the
        // selected hero and the store objects alive, and the store's initialisation logged exactly
        // once.
        Do("wait 0.1");
        Assert.Equal(1, Engine.sceneIndex);
        Assert.NotNull(Find<AudioManager>());
        Assert.NotNull(Find<CharacterSelected>());
        Assert.NotNull(Find<Money>().GetComponent<Purchaser>().GetComponent<ShowWindows>());
        Assert.Equal(1, Logged("OnInitialized: PASS"));
    }

    [Fact]
    public void Intro_plays_on_the_first_visit_and_is_skipped_later()
    {
        // On a first visit, 1.2 seconds in, the lore screen and its theme are up and the game
        // canvas is not built yet.
        Do("wait 1.2");
        Assert.Null(Obj("GameCanvas"));
        Assert.NotNull(Obj("Lore"));
        Assert.Equal(1, Logged("sound theme00 plays"));
        // Skip sets Time.timeScale to 7, which the stub multiplies into deltaTime, so each frame
        // moves the intro animators seven frames' worth ahead.
        Do("click Skip");
        Assert.Equal(7f, Time.timeScale);
        // By 3.2 seconds the sword animator is in its sword state, the logo is up and the scale is
        // back at 1, so later waits run at normal speed.
        Do("wait 3.2");
        Assert.Equal("sword", Find<Intro>().sword.state);
        Assert.NotNull(Obj("Logo"));
        Assert.Null(Obj("Skip"));
        Assert.Equal(1f, Time.timeScale);
        Do("wait 4.1");
        Assert.NotNull(Obj("Instructions"));
        // Start on the instructions screen builds the game canvas within 2.1 seconds, hands
        // ActionButtons its player and swaps theme00 for theme01, each sound line printed once.
        Do("click Start");
        Do("wait 2.1");
        Assert.NotNull(Obj("GameCanvas"));
        Assert.True(Find<ActionButtons>().havePlayer);
        Assert.Equal(1, Logged("sound theme00 stops"));
        Assert.Equal(1, Logged("sound theme01 plays"));
        // Leaving for the hero screen and coming back through StartGame is the later visit: no
        // Intro object is built and the game canvas appears straight away.
        Do("click Heroes");
        Find<ShowWindows>().StartGame();
        Do("wait 0.1");
        Assert.Null(Find<Intro>());
        Assert.NotNull(Obj("GameCanvas"));
    }

    [Fact]
    public void Settings_set_the_quality_and_Escape_returns_to_the_start_menu()
    {
        Enter();
        // Settings hides the start menu, the slider value 2 reaches QualitySettings, and Escape
        // closes ConfigUI and brings StartUI back.
        Do("click Settings");
        Assert.Null(Obj("StartUI"));
        Do("slide Quality 2");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Do("key Escape");
        Assert.Null(Obj("ConfigUI"));
        Assert.NotNull(Obj("StartUI"));
    }

    [Fact]
    public void Play_spawns_the_first_wave_and_glides_the_camera()
    {
        Enter();
        // The wave size is set before Play because the wave already exists right after Play
        // returns; with four, only the last enemy found is ranged.
        Find<LevelProgression>().initialEnemies = 4;
        Play();
        Assert.Null(Obj("StartUI"));
        Assert.NotNull(Obj("GameplayUI"));
        Enemy[] enemies = FindAll<Enemy>();
        Assert.Equal(new[] { false, false, false, true }, enemies.Select(e => e.ranged));
        Transform[] spawns = Obj("Level0").GetComponent<Level>().spawnPositions;
        // Every enemy must start within half a unit of one of Level0's spawn points.
        Assert.All(enemies, e => Assert.Contains(spawns, s => Vector3.Distance(s.position, e.transform.position) < 0.5f));
        // The comparison is exact, so the camera must end its glide exactly on GameplayPosition
        // within three seconds.
        Assert.True(Until(() => Obj("Main Camera").transform.position == Obj("GameplayPosition").transform.position, 3f));
        // The player becomes vulnerable once play begins; before Play, damage is ignored, as the
        // health test shows.
        Assert.True(Find<HPHandler>().vunerable);
    }

    [Fact]
    public void Enemies_chase_stop_in_range_attack_cast_and_are_stunned()
    {
        Enter();
        Find<LevelProgression>().initialEnemies = 4;
        Play();
        // A Magic clone shows the ranged enemy has cast within five seconds, and a melee enemy in
        // its Attack state shows the chase reached attack range.
        Assert.True(Until(() => Obj("Magic(Clone)") != null, 5f));
        Assert.True(Until(() => FindAll<Enemy>().Any(e => !e.ranged && e.GetComponent<Animator>().state == "Attack"), 2f));
        Do("wait 2");
        // Two seconds later the hits have cost health, yet every enemy stands between 0.5 and 2
        // units from the player, so they stop short of overlapping.
        Assert.True(PlayerStats.curHp < PlayerStats.maxHp);
        Assert.All(FindAll<Enemy>(), e => Assert.InRange(Vector3.Distance(e.transform.position, Player.transform.position), 0.5f, 2f));
        Enemy enemy = FindAll<Enemy>()[0];
        // One point of damage puts the enemy into its stunned Damage state within 0.2 seconds; the
        // stun is over 0.5 seconds after that.
        enemy.TakeDamage(1f);
        Do("wait 0.2");
        Assert.True(enemy.stuned);
        Assert.Equal("Damage", enemy.GetComponent<Animator>().state);
        Do("wait 0.5");
        Assert.False(enemy.stuned);
    }

    [Fact]
    public void C_plays_the_combo_with_its_damage_collider_and_X_rolls()
    {
        Enter();
        Play();
        Animator anim = Player.GetComponent<Animator>();
        // C starts OHAttack01 at once with the attack2 sound, and the Attack damage collider and
        // weapon trail appear within 0.3 seconds.
        Do("key C");
        Assert.Equal("OHAttack01", anim.state);
        Assert.Equal(1, Logged("sound attack2 plays"));
        Assert.True(Until(() => Obj("Attack") != null && Obj("weaponTrail") != null, 0.3f));
        // The collider is gone within half a second, and the trail outlasts it by at most 0.1
        // seconds.
        Assert.True(Until(() => Obj("Attack") == null, 0.5f));
        Do("wait 0.1");
        Assert.Null(Obj("weaponTrail"));
        Do("wait 0.2");
        // The button continues the same combo as the key: pressed 0.2 seconds later, it gives
        // OHAttack02 with the attack1 sound.
        Do("click AttackButton");
        Assert.Equal("OHAttack02", anim.state);
        Assert.Equal(1, Logged("sound attack1 plays"));
        Do("wait 0.6");
        // During the roll the player's collider is a trigger and stamina does not recharge; 0.7
        // seconds later both are back.
        Do("click RollButton");
        Do("wait 0.1");
        Assert.Equal("Roll", anim.state);
        Assert.True(Player.GetComponent<Collider>().isTrigger);
        Assert.False(PlayerStats.chargeStamina);
        Do("wait 0.7");
        Assert.True(PlayerStats.chargeStamina);
        Assert.False(Player.GetComponent<Collider>().isTrigger);
    }

    [Fact]
    public void A_two_handed_hero_plays_THAttack()
    {
        // With the hero chosen by Enter(1), the same C key starts THAttack01 rather than
        // OHAttack01.
        Enter(1);
        Play();
        Do("key C");
        Assert.Equal("THAttack01", Player.GetComponent<Animator>().state);
    }

    [Fact]
    public void A_killed_enemy_leaves_the_wave_and_drops_a_crystal_and_a_power_up()
    {
        Enter();
        LevelProgression level = Find<LevelProgression>();
        // Drop chance 1 is set before Play, so the spawned warrior that is killed is sure to drop
        // a power-up.
        level.Warrior.GetComponent<Enemy>().dropChance = 1f;
        Play();
        PlayerStats.curHp = 50f;
        // Zero health kills the enemy without a hit; after 1.2 seconds the wave is down from three
        // to two and the death sound has printed once.
        FindAll<Enemy>()[0].GetComponent<Stats>().curHp = 0f;
        Do("wait 1.2");
        Assert.Equal(2, level.AliveEnemies.Count);
        Assert.Equal(1, Logged("sound enemydeath"));
        Assert.NotNull(Obj("PowerUp(Clone)"));
        // Points and money each rise by one only after a delay of up to four seconds, and in that
        // time the power-up also lands in an equipment slot.
        Assert.True(Until(() => level.points == 1f, 4f));
        Assert.Equal(1, Find<Money>().money);
        Assert.True(Until(() => Find<Equipment>().actualItem != 0, 4f));
    }

    [Fact]
    public void A_cleared_wave_shows_the_portal_which_leads_to_a_bigger_level()
    {
        Enter();
        Assert.Null(Obj("Portal"));
        LevelProgression level = Play();
        // Clearing the wave shows Level0's NextLevelPoint after 1.2 seconds, and moving 8 units
        // along z takes the player through it.
        KillAll();
        Do("wait 1.2");
        GameObject portal = Obj("Level0").GetComponent<Level>().NextLevelPoint;
        Assert.True(portal.activeSelf);
        Do("move 0 0 8");
        Do("wait 0.1");
        // After one level passed, the player stands on the new level's centre, a wave of five has
        // spawned and the stage counter reads 1.
        Assert.Equal(1, level.LvlsPast);
        Assert.NotEqual(0, level.actualLvl);
        Assert.Equal(level.levelCenters[level.actualLvl].position, Player.transform.position);
        Assert.Equal(5, level.AliveEnemies.Count);
        Assert.Equal(1, ManagerScript.Instance.GetCounter("stage"));
    }

    [Fact]
    public void A_power_up_fills_the_empty_slot_and_its_item_works()
    {
        Enter();
        // With no enemies spawned, nothing interferes with the pickups below.
        Find<LevelProgression>().initialEnemies = 0;
        Play();
        Equipment equipment = Find<Equipment>();
        // A power-up placed on the player is picked up within 0.1 seconds into a slot from 1 to 6,
        // whose button is buttons[slot - 1].
        Object.Instantiate(Find<LevelProgression>().Warrior.GetComponent<Enemy>().powerUp, Player.transform.position, Quaternion.identity);
        Do("wait 0.1");
        Assert.InRange(equipment.actualItem, 1, 6);
        Assert.True(equipment.buttons[equipment.actualItem - 1].activeSelf);
        // Each later item is forced by clearing the slot, setting actualItem and calling
        // ReplaceUses, in that order, so the uses match the chosen item.
        equipment.RemoveItem();
        equipment.actualItem = 1;
        equipment.ReplaceUses();
        // A shield use empties the slot, and 0.1 seconds later a 30-point hit leaves health at
        // 100.
        Do("click Shield");
        Assert.Equal(0, equipment.actualItem);
        Do("wait 0.1");
        Find<HPHandler>().TakeDamage(30f);
        Assert.Equal(100f, PlayerStats.curHp);
        equipment.actualItem = 4;
        equipment.ReplaceUses();
        // The fire sword lights FireEffect and turns C into FireAttack; after ten seconds the
        // effect and the item are both gone.
        Do("click FireSword");
        Do("wait 0.1");
        Assert.NotNull(Obj("FireEffect"));
        Do("key C");
        Assert.True(Until(() => Obj("FireAttack") != null, 0.3f));
        Do("wait 10");
        Assert.Equal(0, equipment.actualItem);
        Assert.Null(Obj("FireEffect"));
        equipment.actualItem = 3;
        equipment.ReplaceUses();
        // With lightning held, C makes a Bolt clone within 0.3 seconds.
        Do("click Lightning");
        Do("key C");
        Assert.True(Until(() => Obj("Bolt(Clone)") != null, 0.3f));
    }

    [Fact]
    public void The_boomerang_flies_out_comes_back_and_can_be_thrown_again()
    {
        Enter();
        Play();
        BoomerangUse thrower = Player.GetComponent<BoomerangUse>();
        // A second launch while a boomerang is out is ignored: one sound and one boomerang.
        thrower.Launch();
        thrower.Launch();
        Assert.Equal(1, Logged("sound boomerang plays"));
        Do("wait 0.5");
        Assert.Single(FindAll<Boomerang>());
        // Half a second out it is over 3 units from the player; it is back within two seconds,
        // after which a launch works again and prints the second sound.
        Assert.True(Vector3.Distance(Find<Boomerang>().transform.position, Player.transform.position) > 3f);
        Assert.True(Until(() => Find<Boomerang>() == null, 2f));
        Do("wait 0.1");
        thrower.Launch();
        Assert.Equal(2, Logged("sound boomerang plays"));
    }

    [Fact]
    public void Hits_hurt_only_while_vulnerable_and_the_bar_follows_heals_capped()
    {
        Enter();
        HPHandler hp = Find<HPHandler>();
        // Damage taken before Play is ignored; after Play, a 40-point hit on 100 leaves 60.
        hp.TakeDamage(10f);
        Assert.Equal(100f, PlayerStats.curHp);
        Play();
        hp.TakeDamage(40f);
        Assert.Equal(60f, PlayerStats.curHp);
        Do("wait 1");
        // The bar catches up within a second: 60 / 100 = 0.6, compared to two decimals.
        Assert.Equal(0.6f, hp.hpFill.fillAmount, 2);
        // A heal of 70 on 60 is capped at the maximum of 100, not 130.
        hp.TakeHeal(70f);
        Do("wait 0.1");
        Assert.Equal(100f, PlayerStats.curHp);
    }

    [Fact]
    public void Death_shows_game_over_saves_the_run_once_and_reloads()
    {
        // Saved crystals are read at Reboot, and the run's seven points add to them: 200 + 7 =
        // 207.
        PlayerPrefs.SetInt("crystal", 200);
        Reboot();
        Enter();
        LevelProgression level = Play();
        level.points = 7f;
        PlayerStats.curHp = 0f;
        // Game over is delayed: no GameOverUI at 1.5 seconds, a countdown by 2.2 seconds.
        Do("wait 1.5");
        Assert.Null(Obj("GameOverUI"));
        Do("wait 0.7");
        Assert.NotNull(Obj("Countdown"));
        Do("wait 3");
        // By 5.2 seconds after the death, crystals, kills and exactly one leaderboard post have
        // been saved.
        Assert.Equal(207, PlayerPrefs.GetInt("crystal"));
        Assert.Equal(7, PlayerPrefs.GetInt("killed"));
        Assert.Equal(1, Logged("score 0 to LEADERBOARD_ID_STAGES"));
        // After 7.2 more seconds scene 1 loads again, the second such line in this run.
        Do("wait 7.2");
        Assert.Equal(2, Logged("scene 1 loads"));
    }

    [Fact]
    public void A_gem_revives_at_the_next_point_safe_with_a_full_countdown()
    {
        // One saved gem pays for the revive: the gem count drops to 0, health comes back at 50,
        // and the player stands at (0, 0, 8) with the explosion sound.
        PlayerPrefs.SetInt("gem", 1);
        Reboot();
        Enter();
        Play();
        HPHandler hp = Find<HPHandler>();
        PlayerStats.curHp = 0f;
        Do("wait 5");
        Do("click Revive");
        Assert.Equal(0, PlayerPrefs.GetInt("gem"));
        Assert.Equal(50f, PlayerStats.curHp);
        Assert.Equal(new Vector3(0f, 0f, 8f), Player.transform.position);
        Assert.Null(Obj("GameOverUI"));
        Assert.Equal(1, Logged("sound explosion plays"));
        // 3.5 seconds after the revive a 10-point hit still does nothing; by 4.1 seconds the
        // player is vulnerable and the countdown is back at its full time, to whole seconds.
        Do("wait 3.5");
        hp.TakeDamage(10f);
        Assert.Equal(50f, PlayerStats.curHp);
        Do("wait 0.6");
        Assert.True(hp.vunerable);
        Assert.Equal(hp.deathUI.time, hp.deathUI.actualTime, 0);
        PlayerStats.curHp = 0f;
        Do("wait 0.2");
        Assert.NotNull(Obj("GameOverUI"));
    }

    [Fact]
    public void A_fall_stops_the_camera_and_ends_the_game_once()
    {
        Enter();
        Play().points = 3f;
        // Moving the player 6 units down ends the run within three seconds: the camera stops,
        // GameOverUI shows, the 3 points become 3 saved crystals, and one score goes to the
        // shadows board.
        Do("move 0 -6 0");
        Do("wait 3");
        Assert.True(Find<GH.CameraBehaviour>().stop);
        Assert.NotNull(Obj("GameOverUI"));
        Assert.Equal(3, PlayerPrefs.GetInt("crystal"));
        Assert.Equal(1, Logged("score 0 to LEADERBOARD_ID_SHADOWS"));
    }

    [Fact]
    public void Pause_freezes_resume_restores_and_reset_reloads()
    {
        Enter();
        Play();
        // Pause sets the scale to 0, which makes the stub's deltaTime 0, so animators stand still
        // until Resume sets the scale to 1.
        Do("click Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(Obj("GameplayUI"));
        Do("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Do("click Pause");
        // Reset from the pause menu reloads scene 1, posts the score once and restores the scale
        // to 1, so the reloaded scene does not stay frozen.
        Do("click Reset");
        Assert.Equal(2, Logged("scene 1 loads"));
        Assert.Equal(1, Logged("score 0 to LEADERBOARD_ID_SHADOWS"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void The_shop_unlocks_and_confirms_a_hero_and_a_weapon()
    {
        PlayerPrefs.SetInt("crystal", 100);
        Reboot();
        Enter();
        // With 100 crystals, the owned first hero shows no unlock button and no Previous; hero 1
        // costs 30 (100 to 70) and weapon 1 costs 20 (70 to 50), each saved as a flag of 1.
        Do("click Heroes");
        Do("wait 0.1");
        Assert.Null(Obj("Previous"));
        Assert.Null(Obj("UnlockHero0"));
        Do("click Next");
        Do("click UnlockHero1");
        Assert.Equal(70, PlayerPrefs.GetInt("crystal"));
        Assert.Equal(1, PlayerPrefs.GetInt("c1"));
        Do("click Confirm");
        Do("click Next");
        Do("click UnlockWeapon1");
        Assert.Equal(50, PlayerPrefs.GetInt("crystal"));
        Assert.Equal(1, PlayerPrefs.GetInt("w1"));
        Do("click Confirm");
        // After both confirmations the spawned player is named Hero1, and the only Sword-tagged
        // object is named 1.
        Do("wait 1.1");
        Assert.Equal("Hero1", Player.name);
        Assert.Equal(new[] { "1" }, GameObject.FindGameObjectsWithTag("Sword").Select(s => s.name));
    }

    [Fact]
    public void A_gem_converts_to_crystals_and_both_are_saved()
    {
        PlayerPrefs.SetInt("gem", 2);
        Reboot();
        Enter();
        Find<ShowWindows>().GemToCrystal();
        Do("wait 0.1");
        // Of the two gems, one is spent for 50 crystals, and the crystal label shows the new
        // total.
        Do("click Convert");
        Assert.Equal(1, PlayerPrefs.GetInt("gem"));
        Assert.Equal(50, PlayerPrefs.GetInt("crystal"));
        Assert.Equal("50", Obj("Crystals").GetComponent<UnityEngine.UI.Text>().text);
        // Reads the file the stub PlayerPrefs writes, whose path comes from PLAYERPREFS, so the
        // variable must be set; the save must already have happened, since the stub otherwise
        // writes only at process exit.
        Assert.Contains("gem=1", System.IO.File.ReadAllText(System.Environment.GetEnvironmentVariable("PLAYERPREFS")));
        Do("key Escape");
        Assert.Null(Obj("GemWindow"));
    }

    [Fact]
    public void The_IAP_window_pauses_close_resumes_and_play_loads_the_game()
    {
        Enter();
        // Opening the purchase window pauses the game; Close and Escape both resume it at scale 1,
        // and StartGame loads scene 1 again.
        Find<ShowWindows>().IAPWindow();
        Assert.Equal(0f, Time.timeScale);
        Do("click Close");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Obj("IAPWindow"));
        Find<ShowWindows>().IAPWindow();
        Do("key Escape");
        Assert.Equal(1f, Time.timeScale);
        Find<ShowWindows>().IAPWindow();
        Do("click StartGame");
        Assert.Equal(2, Logged("scene 1 loads"));
    }

    [Fact]
    public void Gem_packs_go_to_billing_which_answers_unpaid_unless_a_test_pays()
    {
        Enter();
        Find<ShowWindows>().IAPWindow();
        // Billing answers unpaid at first, so no gems are added; once UnityPurchasing.testPays is
        // set, 5 + 100 = 105 gems are held and saved.
        Do("click gem5");
        Assert.Equal(1, Logged("billing: purchase of gem5 unpaid"));
        Assert.Equal(1, Logged("OnPurchaseFailed"));
        Assert.Equal(0, Find<Money>().gems);
        UnityPurchasing.testPays = true;
        Do("click gem5");
        Do("click gem100");
        Assert.Equal(105, Find<Money>().gems);
        Assert.Equal(105, PlayerPrefs.GetInt("gem"));
        Do("click Restore");
        Assert.Equal(1, Logged("RestorePurchases FAIL. Not supported on this platform"));
    }

    [Fact]
    public void Play_Games_signs_in_and_out_shows_screens_and_unlocks_achievements()
    {
        Enter();
        // Each SignIn click toggles: the first signs in, the second signs out.
        Do("click SignIn");
        Assert.True(PlayGamesPlatform.Instance.localUser.authenticated);
        Assert.Equal(1, Logged("Signed in!"));
        Do("click SignIn");
        Assert.False(PlayGamesPlatform.Instance.localUser.authenticated);
        // The achievements and leaderboards screens each print one line, even while signed out.
        Do("click Achievements");
        Do("click Leaderboards");
        Assert.Equal(1, Logged("achievements screen"));
        Assert.Equal(1, Logged("leaderboards screen"));
        Play();
        // One kill unlocks only the first achievement; the game over then posts a score of 1 while
        // the shadow counter stays 0.
        FindAll<Enemy>()[0].GetComponent<Stats>().curHp = 0f;
        Do("wait 1.2");
        Assert.Equal(1, Logged("achievement ACHIEVEMENT_ID_0 unlocked"));
        Assert.Equal(0, Logged("ACHIEVEMENT_ID_1"));
        Find<HPHandler>().GameOver();
        Assert.Equal(1, Logged("score 1 to LEADERBOARD_ID_SHADOWS"));
        Assert.Equal(0, ManagerScript.Instance.GetCounter("shadow"));
    }

    [Fact]
    public void The_music_goes_on_across_scene_loads()
    {
        Enter();
        AudioManager audio = Find<AudioManager>();
        Do("click Heroes");
        // The same AudioManager object survives the move to the hero screen, and the wind sound is
        // never stopped.
        Assert.Same(audio, Find<AudioManager>());
        Assert.Equal(0, Logged("sound wind stops"));
    }

    [Fact]
    public void Small_parts_follow_reparent_rename_and_expire()
    {
        Enter();
        Play();
        Do("move 2 0 3");
        // The shadow sits at the player's x and z with y 0.01, the camera rig is at the player,
        // and the light hangs under the rig.
        Assert.Equal(new Vector3(2f, 0.01f, 3f), Obj("Shadow").transform.position);
        Assert.Equal(Player.transform.position, Obj("CameraRig").transform.position);
        Assert.Same(Obj("CameraRig").transform, Obj("Light").transform.parent);
        // A spawned effect is removed within 1.5 seconds, and clearing the wave drops a crystal
        // within the same time.
        Assert.True(Until(() => Obj("Effect(Clone)") == null, 1.5f));
        KillAll();
        Assert.True(Until(() => Obj("Crystal") != null, 1.5f));
    }
}
