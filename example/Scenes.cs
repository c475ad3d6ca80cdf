// The three scenes, built in code as the editor's scene files would hold them: the scripts of
// src/ placed and joined as their code expects. Art is blank; values are plain ones.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Counts of hero and weapon slots. Money's save loops also run over 17 heroes and 11 weapons,
    /// so both places must change together.
    /// </summary>
    public const int Heroes = 17, Weapons = 11;

    /// <summary>
    /// Names the sounds are played by. Boot sets the ones starting with "theme", and "wind", to
    /// loop.
    /// </summary>
    static readonly string[] soundNames = { "wind", "theme00", "theme01", "boomerang", "attack1", "attack2", "enemydeath1", "enemydeath2", "enemydamage", "explosion" };
    /// <summary>
    /// Store product ids, one button each in the IAP window.
    /// </summary>
    static readonly string[] gemPacks = { "gem1", "gem5", "gem10", "gem20", "gem50", "gem100" };

    public static void Register()
    {
        // Maps scene index to builder: 0 boots, 1 is the game, 2 the shop. The gameplaySceneId of
        // 1 set in Shop relies on this order.
        Engine.scenes[0] = Boot;
        Engine.scenes[1] = Game;
        Engine.scenes[2] = Shop;
    }

    /// <summary>
    /// The object is parented before it is placed, so x, y and z are local to parent, or world when
    /// parent is null. The active flag is set last, once the parent is in place.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Makes a button on its own new object with one listener. Callers may add more listeners on
    /// the returned Button.
    /// </summary>
    static Button Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        Button b = Obj(name, parent, active: active).AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    static Text Txt(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    /// <summary>
    /// Every collider here is only a radius and a trigger flag.
    /// </summary>
    static Collider Col(GameObject go, float radius, bool trigger)
    {
        Collider c = go.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// A plain object carrying a DestroyAfterTime of time seconds. It serves for effects,
    /// projectiles and buffs.
    /// </summary>
    static GameObject Effect(string name, float time)
    {
        GameObject fx = Obj(name);
        fx.AddComponent<DestroyAfterTime>().time = time;
        return fx;
    }

    /// <summary>
    /// A damaging object: a trigger collider of the given radius plus a Skill. The player flag
    /// marks the Skill as the hero's or an enemy's.
    /// </summary>
    static Skill Skill(GameObject go, bool player, float damage, float speed, bool destroyOnTouch, float radius)
    {
        Col(go, radius, true);
        Skill s = go.AddComponent<Skill>();
        s.PlayerSkill = player;
        s.damage = damage;
        s.moveSpeed = speed;
        s.destroyOnTouch = destroyOnTouch;
        return s;
    }

    /// <summary>
    /// The bools come in name/value pairs, each pair giving one BoolChange: "canMove", false gives
    /// boolName canMove with changeTo false. An odd count or a wrong type in a pair throws.
    /// </summary>
    static AnimatorState State(RuntimeAnimatorController c, string name, float length, string next, params object[] bools)
    {
        AnimatorState s = new AnimatorState { length = length, next = next };
        for (int i = 0; i < bools.Length; i += 2)
        {
            s.behaviours.Add(new BoolChange { boolName = (string)bools[i], changeTo = (bool)bools[i + 1] });
        }
        // A second state of the same name replaces the first in the controller.
        c.states[name] = s;
        return s;
    }

    static RuntimeAnimatorController PlayerController()
    {
        // Heroes start in Wait, and the start trigger leads to Idle. Both states set canMove, but
        // only Idle sets vunerable to true.
        RuntimeAnimatorController c = new RuntimeAnimatorController { defaultState = "Wait" };
        c.triggers["start"] = "Idle";
        State(c, "Wait", 1f, null, "canMove", true, "vunerable", false, "roll", false);
        State(c, "Idle", 1f, null, "canMove", true, "vunerable", true, "roll", false);
        // Builds eight attack states, OHAttack01-04 and THAttack01-04. Each is 0.5 s long, clears
        // canMove, names OpenDamageColliders at 0.15 s and CloseDamageColliders at 0.35 s, and has
        // Idle as its next state.
        foreach (string kind in new[] { "OH", "TH" })
        {
            for (int i = 1; i <= 4; i++)
            {
                State(c, kind + "Attack0" + i, 0.5f, "Idle", "canMove", false).events.AddRange(new[] { (0.15f, "OpenDamageColliders"), (0.35f, "CloseDamageColliders") });
            }
        }
        // Roll lasts 0.6 s and sets roll. Damage and Revive change no bools. Die, with no next
        // state, clears canMove and vunerable.
        State(c, "Roll", 0.6f, "Idle", "roll", true);
        State(c, "Damage", 0.3f, "Idle");
        State(c, "Die", 1f, null, "canMove", false, "vunerable", false);
        State(c, "Revive", 1f, "Idle");
        return c;
    }

    static RuntimeAnimatorController EnemyController()
    {
        // Enemies start in Run, and the die trigger leads to Die. Die names Dead as its next
        // state, and Dead sets dead.
        RuntimeAnimatorController c = new RuntimeAnimatorController { defaultState = "Run" };
        c.triggers["die"] = "Die";
        State(c, "Run", 1f, null, "stun", false);
        State(c, "Attack", 0.8f, "Run").events.AddRange(new[] { (0.3f, "OpenDamageColliders"), (0.5f, "CloseDamageColliders") });
        // Only Cast carries CastMagic, at 0.4 s. Warrior and Mage share this one controller.
        State(c, "Cast", 0.8f, "Run").events.Add((0.4f, "CastMagic"));
        // Damage sets stun, and Run clears it again.
        State(c, "Damage", 0.5f, "Run", "stun", true);
        State(c, "Die", 1f, "Dead");
        State(c, "Dead", 1f, null, "dead", true);
        return c;
    }

    // Scene 0: boot, the audio manager, the chosen hero and the store with its two windows.
    static void Boot()
    {
        Obj("Initialization").AddComponent<Initialization>();

        GameObject audio = Obj("AudioManager");
        // Each sound name gets a clip of the same name at full volume and pitch. theme00, theme01
        // and wind loop; the rest do not.
        audio.AddComponent<AudioManager>().sounds = Array.ConvertAll(soundNames, n => new Sound { name = n, clip = new AudioClip(n), volume = 1f, pitch = 1f, loop = n.StartsWith("theme") || n == "wind" });
        audio.AddComponent<DontDestroyOnLoad>();

        Obj("CharacterSelected").AddComponent<CharacterSelected>();

        GameObject store = Obj("Store");
        store.AddComponent<Money>();
        Purchaser purchaser = store.AddComponent<Purchaser>();
        ShowWindows windows = store.AddComponent<ShowWindows>();
        store.AddComponent<DontDestroyOnLoad>();

        GameObject iap = Obj("IAPWindow", store.transform, active: false);
        foreach (string pack in gemPacks)
        {
            // The foreach variable is fresh on each pass, so each button buys its own pack: gem5
            // calls BuyProductID("gem5").
            Btn(pack, iap.transform, () => purchaser.BuyProductID(pack));
        }
        Btn("Consumable", iap.transform, purchaser.BuyConsumable);
        Btn("NonConsumable", iap.transform, purchaser.BuyNonConsumable);
        Btn("Subscription", iap.transform, purchaser.BuySubscription);
        Btn("Restore", iap.transform, purchaser.RestorePurchases);
        // StartGame and Close belong to the same ShowWindows whose windows array is filled at the
        // end of Boot.
        Btn("StartGame", iap.transform, windows.StartGame);
        Btn("Close", iap.transform, windows.CloseAll);

        GameObject gemWindow = Obj("GemWindow", store.transform, active: false);
        GemConversion conversion = gemWindow.AddComponent<GemConversion>();
        conversion.gemPrice = 50;
        conversion.crystalTxt = Txt("Crystals", gemWindow.transform);
        conversion.gemTxt = Txt("Gems", gemWindow.transform);
        Btn("Convert", gemWindow.transform, conversion.Convert);
        Btn("Close", gemWindow.transform, windows.CloseAll);

        // Both windows start inactive. ShowWindows gets them in this order, IAP first, gems
        // second.
        windows.windows = new[] { iap, gemWindow };
    }

    // Scene 1: the heroes, levels, enemies, items, health, camera, intro and the game's UI.
    static void Game()
    {
        RuntimeAnimatorController playerController = PlayerController();
        // Engine.Prefab takes the object and its children out of the scene, so they never wake,
        // start or update on their own. Every Prefab call below works the same way.
        GameObject effect = Engine.Prefab(Effect("Effect", 1f));

        // The power prefabs, spawned at the player through Create.
        GameObject shield = Obj("Shield");
        shield.AddComponent<Shield>().time = 5f;
        GameObject bolt = Effect("Bolt", 2f);
        Skill(bolt, true, 15f, 8f, true, 0.3f).collisionEffect = effect;
        // Create.CreateObject indexes this array: 0 Shield, 1 Lightning, 2 FireSword, 3 Ice, 4
        // Fireball. Lightning, Ice and Fireball carry bolt, and FireSword carries nothing. The
        // last argument is each buff object's lifetime in seconds.
        GameObject[] powers = { shield, Buff("Lightning", true, bolt, 0, 0, 10f), Buff("FireSword", false, null, 0, 1, 10f), Buff("Ice", true, bolt, 0, 2, 10f), Buff("Fireball", true, bolt, 0, 1, 6f) };
        Array.ForEach(powers, p => Engine.Prefab(p));
        // bolt is not a child of the buffs, so it has to be taken out of the scene on its own.
        Engine.Prefab(bolt);
        GameObject boomerang = Obj("Boomerang");
        // The Skill's own speed is 0. The Boomerang component moves it instead, 8 units a second
        // out to 6 units from its start and then back.
        Skill(boomerang, true, 20f, 0f, false, 0.5f);
        Boomerang flight = boomerang.AddComponent<Boomerang>();
        flight.moveSpeed = 8f;
        flight.distance = 6f;
        Engine.Prefab(boomerang);

        GameObject heroes = Obj("Heroes");
        CharacterActivation activation = heroes.AddComponent<CharacterActivation>();
        // All 17 heroes are built alike and start inactive. The array index is the hero number.
        activation.characters = new GameObject[Heroes];
        for (int i = 0; i < Heroes; i++)
        {
            GameObject hero = Obj("Hero" + i, heroes.transform, active: false);
            // The Player tag is how the camera, the item buttons and the host's move command find
            // the hero.
            hero.tag = "Player";
            Stats stats = hero.AddComponent<Stats>();
            stats.maxHp = 100f;
            stats.maxStamina = 100f;
            stats.staminaChargeAmount = 0.5f;
            hero.AddComponent<Animator>().runtimeAnimatorController = playerController;
            PlayerCombat combat = hero.AddComponent<PlayerCombat>();
            combat.maxCombo = 3;
            combat.maxInputTime = 1f;
            combat.rollSpeed = 5f;
            // Even heroes get weapon type 0 and odd ones 1: Hero4 gets 0, Hero5 gets 1.
            combat.weaponTypeId = i % 2;
            Col(hero, 0.5f, false);
            hero.AddComponent<Create>().objects = powers;
            hero.AddComponent<BoomerangUse>().item = boomerang;
            // The hero's hit area sits one unit ahead with radius 1 and deals 25 damage.
            // FireAttack reaches a little further, radius 1.2, for 15.
            Skill(Obj("Attack", hero.transform, 0f, 0f, 1f), true, 25f, 0f, false, 1f).collisionEffect = effect;
            Skill(Obj("FireAttack", hero.transform, 0f, 0f, 1f), true, 15f, 0f, false, 1.2f);
            foreach (string child in new[] { "weaponTrail", "LightningEffect", "FireEffect", "IceEffect" })
            {
                Obj(child, hero.transform);
            }
            // Origin, 1 up and 0.5 forward, is the point the Boomerang finds by this name and
            // flies back to.
            Obj("Origin", hero.transform, 0f, 1f, 0.5f);
            GameObject weapons = Obj("Weapons", hero.transform);
            for (int w = 0; w < Weapons; w++)
            {
                // Eleven children named "0" to "10", all tagged Sword.
                Obj(w.ToString(), weapons.transform).tag = "Sword";
            }
            activation.characters[i] = hero;
        }
        CopyPosition shadow = Obj("Shadow").AddComponent<CopyPosition>();
        shadow.X = shadow.Y = shadow.Z = true;
        shadow.YOffset = 0.01f;

        // Enemies and their loot.
        GameObject crystal = Obj("Crystal");
        crystal.AddComponent<Name>().name = "Crystal";
        crystal.AddComponent<Item>().moveSpeed = 4f;
        Col(crystal, 0.3f, true);
        GameObject powerUp = Obj("PowerUp");
        Item power = powerUp.AddComponent<Item>();
        // Unlike the crystal, the power-up is an Item with randomItem set.
        power.randomItem = true;
        power.moveSpeed = 3f;
        Col(powerUp, 0.3f, true);
        GameObject magic = Effect("Magic", 3f);
        // The mage's projectile: enemy side, 8 damage, speed 6, destroyed on touch, removed after
        // 3 s.
        Skill(magic, false, 8f, 6f, true, 0.3f).collisionEffect = effect;
        RuntimeAnimatorController enemyController = EnemyController();
        // Warrior and Mage differ only in the ranged flag and in the mage getting magic to cast.
        // Both share the effect, the crystal and the power-up.
        GameObject warrior = Enemy("Warrior", false, enemyController, effect, crystal, powerUp, null);
        GameObject mage = Enemy("Mage", true, enemyController, effect, crystal, powerUp, magic);
        Array.ForEach(new[] { crystal, powerUp, magic, warrior, mage }, p => Engine.Prefab(p));

        // The levels, 50 apart, each with four spawn points and a portal.
        GameObject[] levels = new GameObject[3];
        for (int i = 0; i < levels.Length; i++)
        {
            // Levels stand at x = 0, 50 and 100.
            levels[i] = Obj("Level" + i, null, 50f * i);
            Level level = levels[i].AddComponent<Level>();
            level.spawnPositions = new Transform[4];
            for (int s = 0; s < 4; s++)
            {
                // Spawn points sit at the corners of a 12 by 12 square: s 0 at (6, 0, 6), 1 at
                // (-6, 0, 6), 2 at (6, 0, -6), 3 at (-6, 0, -6).
                level.spawnPositions[s] = Obj("Spawn" + s, levels[i].transform, s % 2 == 0 ? 6f : -6f, 0f, s < 2 ? 6f : -6f).transform;
            }
            // Each portal is 8 ahead of its level's center, with a trigger of radius 1.
            level.NextLevelPoint = Obj("Portal", levels[i].transform, 0f, 0f, 8f);
            level.NextLevelPoint.AddComponent<Portal>();
            Col(level.NextLevelPoint, 1f, true);
        }

        // The camera follows the player; the game view glides to its gameplay position.
        GameObject rig = Obj("CameraRig");
        GH.CameraBehaviour follow = rig.AddComponent<GH.CameraBehaviour>();
        // The camera starts 3 up and 12 back from the rig. GameplayPosition is 6 up, 7 back and
        // pitched 40 degrees down.
        Transform cam = Obj("Main Camera", rig.transform, 0f, 3f, -12f).transform;
        Transform gameplayPosition = Obj("GameplayPosition", rig.transform, 0f, 6f, -7f).transform;
        gameplayPosition.localRotation = Quaternion.Euler(new Vector3(40f, 0f, 0f));
        // The light stands apart at height 10, with the rig given to ReParent as newParent.
        Obj("Light", null, 0f, 10f).AddComponent<ReParent>().newParent = rig.transform;

        // The game canvas: start menu, settings, gameplay UI, pause and game over.
        GameObject canvas = Obj("GameCanvas");
        GameObject manager = Obj("GameManager");
        ActionButtons actions = manager.AddComponent<ActionButtons>();
        LevelProgression progression = manager.AddComponent<LevelProgression>();
        ManagerScript managerScript = manager.AddComponent<ManagerScript>();
        managerScript.shadowsToUnlock = new[] { 1, 5, 10, 20 };
        UIScript ui = manager.AddComponent<UIScript>();
        Buttons buttons = manager.AddComponent<Buttons>();
        Settings settings = manager.AddComponent<Settings>();

        GameObject startUI = Obj("StartUI", canvas.transform);
        Btn("Play", startUI.transform, progression.StartGame);
        // The Settings button and Back both call ReturnToStart, with false and true.
        Btn("Settings", startUI.transform, () => settings.ReturnToStart(false));
        Btn("Heroes", startUI.transform, buttons.CharacterSelection);
        Btn("SignIn", startUI.transform, ui.SignIn);
        Btn("Achievements", startUI.transform, ui.ShowAchievements);
        Btn("Leaderboards", startUI.transform, ui.ShowLeaderboards);

        GameObject configUI = Obj("ConfigUI", canvas.transform, active: false);
        settings.graphics = Obj("Quality", configUI.transform).AddComponent<Slider>();
        // The slider's new value is dropped here; ChangeQuality gets only the call.
        settings.graphics.onValueChanged.AddListener(v => settings.ChangeQuality());
        Btn("Back", configUI.transform, () => settings.ReturnToStart(true));
        settings.ConfigUI = configUI;
        settings.StartUI = startUI;

        GameObject gameplayUI = Obj("GameplayUI", canvas.transform, active: false);
        progression.moneyText = Txt("Points", gameplayUI.transform);
        // Attack and Roll start with empty listeners. ActionButtons.UpdatePlayer adds the found
        // PlayerCombat's Attack and Roll to them.
        actions.attackButton = Btn("AttackButton", gameplayUI.transform, () => { });
        actions.rollButton = Btn("RollButton", gameplayUI.transform, () => { });
        Btn("Pause", gameplayUI.transform, () => buttons.PauseButton(false));
        GameObject hpBar = Obj("HPBar", gameplayUI.transform, active: false);
        Image hpFill = hpBar.AddComponent<Image>();
        GameObject items = Obj("Items", gameplayUI.transform);
        Equipment equipment = items.AddComponent<Equipment>();
        // These arrays follow itemNames below: counts Shield 1, Boomerang 3, Lightning 10,
        // FireSword 10, Ice 5, Fireball 3. Only Lightning and FireSword are marked as time items.
        equipment.itemCount = new[] { 1f, 3f, 10f, 10f, 5f, 3f };
        equipment.timeItems = new[] { false, false, true, true, false, false };
        equipment.smoothTime = 0.5f;
        Obj("Count", items.transform).AddComponent<Image>();
        string[] itemNames = { "Shield", "Boomerang", "Lightning", "FireSword", "Ice", "Fireball" };
        equipment.buttons = new GameObject[itemNames.Length];
        for (int i = 0; i < itemNames.Length; i++)
        {
            // Item buttons map to powers by skipping the boomerang: button 0 Shield gives power 0,
            // button 2 Lightning gives 1, and button 5 Fireball gives 4. Button 1 throws the
            // boomerang instead.
            int index = i == 0 ? 0 : i - 1;
            // Both actions look the hero up by tag when clicked, not while the scene is built.
            UnityAction use = i == 1
                ? (UnityAction)(() => GameObject.FindGameObjectWithTag("Player").GetComponent<BoomerangUse>().Launch())
                : () => GameObject.FindGameObjectWithTag("Player").GetComponent<Create>().CreateObject(index);
            equipment.buttons[i] = Btn(itemNames[i], items.transform, use, false).gameObject;
            // Each item button then also calls equipment.Use, after its own action, since that
            // listener is added second.
            equipment.buttons[i].GetComponent<Button>().onClick.AddListener(equipment.Use);
        }

        GameObject pauseUI = Obj("PauseUI", canvas.transform);
        Btn("Resume", pauseUI.transform, () => buttons.PauseButton(true));
        // Reset first runs buttons.Reset, then ui.Restart.
        Btn("Reset", pauseUI.transform, buttons.Reset).onClick.AddListener(ui.Restart);
        buttons.gameplayUi = gameplayUI;
        buttons.pauseUi = pauseUI;

        GameObject gameOverUI = Obj("GameOverUI", canvas.transform, active: false);
        DeathUI deathUI = gameOverUI.AddComponent<DeathUI>();
        deathUI.time = 10f;
        deathUI.timeCounter = Txt("Countdown", gameOverUI.transform);

        GameObject hp = Obj("HPHandler");
        HPHandler handler = hp.AddComponent<HPHandler>();
        handler.hpBarr = hpBar;
        handler.hpFill = hpFill;
        handler.smoothTime = 0.3f;
        handler.GameOverUI = gameOverUI;
        handler.levelResult = Txt("LevelResult", gameOverUI.transform);
        handler.deathUI = deathUI;
        handler.dieTime = 2f;
        GameObject explosion = Effect("Explosion", 1f);
        explosion.AddComponent<PlayAudio>().name = "explosion";
        // The explosion's PlayAudio names "explosion", one of soundNames.
        handler.explosion = Engine.Prefab(explosion);
        Btn("Revive", gameOverUI.transform, () => handler.Ressurect(true));

        LimitZone limit = Obj("LimitZone").AddComponent<LimitZone>();
        limit.camBehav = follow;
        // LimitZone gets the camera follower and the HP handler.
        limit.hp = handler;

        progression.StartUI = startUI;
        progression.GameplayUI = gameplayUI;
        progression.Levels = levels;
        // levelCenters are the levels' own transforms, in level order.
        progression.levelCenters = Array.ConvertAll(levels, l => l.transform);
        progression.cam = cam;
        progression.gameplayPosition = gameplayPosition;
        progression.startCameraSmooth = 0.15f;
        progression.Warrior = warrior;
        progression.Mage = mage;
        progression.initialEnemies = 3;
        progression.enemiesAdd = 2;
        progression.maxEnemiesSpawn = 4;

        // The intro, over the hidden game canvas on a first visit.
        GameObject introObject = Obj("Intro");
        Intro intro = introObject.AddComponent<Intro>();
        // Lore, Logo, Instructions and the Start button begin hidden; Skip is shown.
        intro.gameCanvas = canvas;
        intro.background = Obj("Background", introObject.transform).AddComponent<Animator>();
        intro.sword = Obj("Sword", introObject.transform).AddComponent<Animator>();
        intro.Lore = Obj("Lore", introObject.transform, active: false);
        intro.Logo = Obj("Logo", introObject.transform, active: false);
        intro.logoanim = intro.Logo.AddComponent<Animator>();
        intro.Instructions = Obj("Instructions", introObject.transform, active: false);
        intro.StartButton = Btn("Start", introObject.transform, intro.StartGame, false).gameObject;
        intro.skipbutton = Btn("Skip", introObject.transform, intro.Skip).gameObject;
    }

    /// <summary>
    /// The power is an Effect, so its DestroyAfterTime of time seconds bounds the buff object's
    /// life. instanciate and spawn become the Buff's instanciate and thisBuff.
    /// </summary>
    static GameObject Buff(string name, bool instanciate, GameObject spawn, int swordId, int effect, float time)
    {
        GameObject go = Effect(name, time);
        Buff buff = go.AddComponent<Buff>();
        buff.instanciate = instanciate;
        buff.thisBuff = spawn;
        buff.swordId = swordId;
        buff.effect = effect;
        return go;
    }

    static GameObject Enemy(string name, bool ranged, RuntimeAnimatorController controller, GameObject effect, GameObject crystal, GameObject powerUp, GameObject magic)
    {
        GameObject go = Obj(name);
        go.tag = "Enemy";
        // Every enemy has 50 HP, and its trigger of radius 1.5 is wider than a hero's collider of
        // 0.5.
        go.AddComponent<Stats>().maxHp = 50f;
        go.AddComponent<Animator>().runtimeAnimatorController = controller;
        NavMeshAgent agent = go.AddComponent<NavMeshAgent>();
        agent.speed = 2f;
        agent.stoppingDistance = 1f;
        Col(go, 1.5f, true);
        Enemy enemy = go.AddComponent<Enemy>();
        enemy.ranged = ranged;
        enemy.maxRange = 6f;
        enemy.attackCooldown = 1.5f;
        enemy.dropChance = 0.3f;
        // One effect serves for spawn, death and damage.
        enemy.spawnEffect = enemy.dieEffect = enemy.damageEffect = effect;
        enemy.item = crystal;
        enemy.powerUp = powerUp;
        enemy.skill = magic;
        enemy.skillOrigin = Obj("SkillOrigin", go.transform, 0f, 1f, 0.5f).transform;
        // The melee hit area, 10 damage, starts inactive. The enemy Attack state names
        // OpenDamageColliders at 0.3 s and CloseDamageColliders at 0.5 s.
        GameObject damage = Obj("DamageCollider", go.transform, 0f, 0f, 1f, false);
        Skill(damage, false, 10f, 0f, false, 0.5f);
        enemy.damageCollider = damage;
        return go;
    }

    // Scene 2: the hero and weapon shop.
    static void Shop()
    {
        GameObject shop = Obj("Shop");
        CharacterSelection selection = shop.AddComponent<CharacterSelection>();
        // Scene 1 is the game in Register.
        selection.gameplaySceneId = 1;
        selection.maxCharacters = Heroes;
        selection.maxWeapons = Weapons;
        selection.characterPositions = new Vector3[Heroes];
        for (int i = 0; i < Heroes; i++)
        {
            // Heroes stand 3 apart on x: hero 0 at (0, 1, -4), hero 16 at (48, 1, -4).
            selection.characterPositions[i] = new Vector3(3f * i, 1f, -4f);
        }
        selection.weaponPositions = new Vector3[Weapons];
        for (int i = 0; i < Weapons; i++)
        {
            // Weapons stand 2 apart on x at z 20: weapon 10 at (20, 1, 20).
            selection.weaponPositions[i] = new Vector3(2f * i, 1f, 20f);
        }
        selection.cameraTransform = Obj("ShopCamera").transform;
        selection.smoothTime = 0.2f;
        selection.characterCamRotation = new Vector3(10f, 0f, 0f);
        selection.swordCamRotation = new Vector3(30f, 0f, 0f);
        selection.timeToSkipScene = 1f;
        selection.next = Btn("Next", shop.transform, selection.Next).gameObject;
        selection.previous = Btn("Previous", shop.transform, selection.Previous).gameObject;
        Btn("Confirm", shop.transform, selection.Confirm);
        // One unlock button fewer than stage slots: the last slot borrows the button before it.
        selection.unlockCharButtons = UnlockButtons("UnlockHero", Heroes - 1, shop.transform, selection.UnlockCharacter);
        // 16 hero prices, from 20 up by 10: unlock button 0 costs 20, button 15 costs 170.
        selection.characterPrices = Enumerable.Range(0, Heroes - 1).Select(i => 20 + 10 * i).ToArray();
        selection.UnlockWeaponButtons = UnlockButtons("UnlockWeapon", Weapons - 1, shop.transform, selection.UnlockWeapon);
        // 10 weapon prices, from 15 up by 5: 15 to 60.
        selection.weaponPrices = Enumerable.Range(0, Weapons - 1).Select(i => 15 + 5 * i).ToArray();
        selection.moneytxt = Txt("Crystals", shop.transform);
    }

    static GameObject[] UnlockButtons(string name, int count, Transform parent, Action<int> unlock)
    {
        GameObject[] buttons = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // The for variable is shared by every pass, so it is copied. Without id, each button
            // would call unlock(count), the value i has after the loop.
            int id = i;
            buttons[i] = Btn(name + i, parent, () => unlock(id), false).gameObject;
        }
        return buttons;
    }
}
