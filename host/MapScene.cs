// The stage scene `map` and the prefabs its scripts instantiate or load from Resources.
using System.Collections.Generic;
using UnityEngine;
using static Host;

public static partial class Scenes
{
    /// <summary>
    /// Built once in RegisterMap and read by every later load of the map scene, so all loads share
    /// the same prefab objects.
    /// </summary>
    static MapPrefabs map;

    /// <summary>
    /// The prefab objects that the map scene's scripts get through their public fields.
    /// </summary>
    class MapPrefabs
    {
        public GameObject playerText, enemyText, coinText, sequelText, winTable, loseTable, quitTable;
        public ListSkill skills;
    }

    /// <summary>
    /// Returns one clip per name, in the same order as the names given.
    /// </summary>
    static AudioClip[] Clips(params string[] names) { return System.Array.ConvertAll(names, Clip); }

    /// <summary>
    /// The scene is registered first and its prefabs are then built under the prefab flag.
    /// MakeMapPrefabs also runs MakeStagePrefabs, so the Resources paths exist from registration
    /// on, unlike the store and loading prefabs, which are built on first load.
    /// </summary>
    static void RegisterMap()
    {
        Engine.RegisterScene("map", Map);
        map = Prefab(MakeMapPrefabs);
    }

    /// <summary>
    /// An empty text object carrying TextDamage.
    /// </summary>
    static GameObject Damage(string name)
    {
        GameObject go = Text(name, 0, 0, 0);
        go.AddComponent<TextDamage>();
        return go;
    }

    /// <summary>
    /// Builds a 6 by 4 panel with its message at local y 0.25. WinLose tables also get a Continue
    /// label. Buttons sit at y -0.25.
    /// </summary>
    static GameObject Table(string name, ContinueTable.TableType type, string text, params string[] buttons)
    {
        GameObject table = Sprite(name, 0, 0, 0, 6, 4);
        Add<ContinueTable>(table, t => t.type = type);
        Child(table, Text("Text", 0, 0.25f, -0.1f, text));
        if (type == ContinueTable.TableType.WinLose) Child(table, Text("Continue", 0, -0.25f, -0.2f, "Continue"));
        for (int i = 0; i < buttons.Length; i++)
        {
            // A single button is centered at x 0. Otherwise buttons start at -0.2 and step by 0.4,
            // so Yes lands at -0.2 and No at 0.2. Only Pause buttons get a label child, named for
            // example "YesText".
            GameObject button = Child(table, Sprite(buttons[i], buttons.Length == 1 ? 0 : -0.2f + 0.4f * i, -0.25f, -0.1f, 0.3f, 0.2f, true));
            if (type == ContinueTable.TableType.Pause) Child(button, Text(buttons[i] + "Text", 0, 0, -0.1f, buttons[i]));
        }
        return table;
    }

    /// <summary>An enemy or a shot: a trigger box, moved by a rigidbody where it flies.</summary>
    static GameObject Body(string name, float scale, string tag, bool moving)
    {
        // The box collider that Sprite adds is made a trigger. A Rigidbody2D is added only for
        // bodies that fly.
        GameObject go = Sprite(name, 0, 0, 0, scale, scale, true, tag);
        go.GetComponent<Collider2D>().isTrigger = true;
        if (moving) go.AddComponent<Rigidbody2D>();
        return go;
    }

    /// <summary>
    /// Builds a touchable icon named for its skill and level, for example "FireBallPicLv3".
    /// </summary>
    static GameObject Pictures(string name, int level) { return Sprite(name + "PicLv" + level, 0, 0, 0, 1, 1, true); }

    static MapPrefabs MakeMapPrefabs()
    {
        MapPrefabs p = new MapPrefabs();
        p.playerText = Damage("PlayerDamage");
        p.enemyText = Damage("EnemyDamage");
        p.coinText = Damage("CoinText");
        p.sequelText = Damage("SequelText");
        p.winTable = Table("WinTable", ContinueTable.TableType.WinLose, "You win !", "Button");
        p.loseTable = Table("LoseTable", ContinueTable.TableType.WinLose, "You lose !", "Button");
        p.quitTable = Table("QuitTable", ContinueTable.TableType.Pause, "Back to the map ?", "Yes", "No");

        // ListSkill is kept as a prefab object. Each map load instantiates a copy of it and
        // renames the copy back to "ListSkill".
        GameObject skills = new GameObject("ListSkill");
        p.skills = skills.AddComponent<ListSkill>();
        ListSkill s = p.skills;
        s.bitBase = new GameObject("BitBase");
        Child(s.bitBase, Sprite("Bit", 0, 0, 0));
        // FireBall and FireArc fly with their own speed and lifetime. Flame, tagged "Burn", and
        // GroundImpact stay in place.
        s.fireBall = Body("FireBall", 0.5f, "Skill", true);
        Add<FireBall>(s.fireBall, f => { f.speed = 8; f.timeToDestroy = 2; });
        s.fireArcLv1 = Body("FireArc", 1.5f, "Skill", true);
        Add<FireArc>(s.fireArcLv1, f => { f.speed = 6; f.timeToDestroy = 1.5f; });
        s.flame = Body("Flame", 2, "Burn", false);
        Add<Flame>(s.flame, f => f.timeToDestroy = 5);
        s.groundImpact_Lv1 = Body("GroundImpact", 3, "Skill", false);
        Add<GroundImpact>(s.groundImpact_Lv1, g => g.timeToDestroy = 1);

        // The Dragon body is not a ListSkill field. It is reached through DragonManager, which the
        // LightningBolt on dragonGround references together with the two direction objects.
        GameObject dragon = Body("Dragon", 0.8f, "Skill", false);
        dragon.AddComponent<Dragon>();
        GameObject head = Child(dragon, Sprite("Head", 0, 0.5f, 0));
        head.AddComponent<ParticleSystem>();
        foreach (string part in new[] { "Left", "Right", "Trail" }) Child(dragon, new GameObject(part));
        GameObject circle = new GameObject("DirectionCircle");
        Add<DirectionCircle>(circle, d => d.speed = 500);
        GameObject straight = new GameObject("DirectionStraight");
        Add<DirectionStraight>(straight, d => d.speed = 6);
        GameObject dragonManager = new GameObject("DragonManager");
        Add<DragonManager>(dragonManager, d => { d.circleDirection = circle; d.straightDirection = straight; d.dragon = dragon; });
        s.dragonGround = Body("DragonGround", 2, "Skill", false);
        Add<LightningBolt>(s.dragonGround, l => { l.dragonGround = dragonManager; l.timeToDestroy = 3; });
        Child(s.dragonGround, Sprite("Lightning", 0, 0, 0)).AddComponent<ParticleSystem>();

        s.fireExplosion = Sprite("FireExplosion", 0, 0, 0);
        s.detonatorExplosion = Sprite("DetonatorExplosion", 0, 0, 0, 3, 3);
        s.blood = new GameObject("Blood");
        Child(s.blood, Sprite("BloodDrops", 0, 0, 0, 0.5f, 0.5f)).AddComponent<ParticleSystem>();
        s.shell = Sprite("Shell", 0, 0, 0);
        // FireBall and FireArc get pictures for levels 1 to 4. Flame, GroundImpact and Dragon get
        // pictures for levels 1 to 3.
        s.fireBallPicLv1 = Pictures("FireBall", 1); s.fireBallPicLv2 = Pictures("FireBall", 2);
        s.fireBallPicLv3 = Pictures("FireBall", 3); s.fireBallPicLv4 = Pictures("FireBall", 4);
        s.fireArcPicLv1 = Pictures("FireArc", 1); s.fireArcPicLv2 = Pictures("FireArc", 2);
        s.fireArcPicLv3 = Pictures("FireArc", 3); s.fireArcPicLv4 = Pictures("FireArc", 4);
        s.flamePicLv1 = Pictures("Flame", 1); s.flamePicLv2 = Pictures("Flame", 2); s.flamePicLv3 = Pictures("Flame", 3);
        s.groundImpactPicLv1 = Pictures("GroundImpact", 1); s.groundImpactPicLv2 = Pictures("GroundImpact", 2); s.groundImpactPicLv3 = Pictures("GroundImpact", 3);
        s.dragonGroundPicLv1 = Pictures("Dragon", 1); s.dragonGroundPicLv2 = Pictures("Dragon", 2); s.dragonGroundPicLv3 = Pictures("Dragon", 3);

        // Runs inside the same Prefab call as its caller, so the stage prefabs are also built with
        // the prefab flag on.
        MakeStagePrefabs();
        return p;
    }

    static GameObject Player()
    {
        GameObject player = Sprite("Player", 0, 0, 0, 1, 1, true, "Player");
        // The player goes on layer 9, while every other object in these scenes keeps its default
        // layer.
        player.layer = 9;
        player.AddComponent<Rigidbody2D>();
        Animator anim = player.AddComponent<Animator>();
        // events lists, for each animation name, the method names it is given. attackLeft starts
        // with Flip where the other three attack animations start with EnableAttacking.
        anim.events["attackLeft"] = new[] { "Flip", "InstaceSkill", "DisableAttack" };
        foreach (string d in new[] { "attackRight", "attackUp", "attackDown" }) anim.events[d] = new[] { "EnableAttacking", "InstaceSkill", "DisableAttack" };
        foreach (string d in new[] { "left", "right", "up", "down" }) anim.events[d] = new[] { "PlaySoundWalk" };
        Child(player, Sprite("Fire", 0, -0.3f, -0.1f, 0.5f, 0.5f));
        // The poison sprite is wrapped in an inactive parent, so it is switched on through the
        // wrapper. The ice and stun sprites are switched directly.
        GameObject poison = Child(player, new GameObject("poison"));
        Child(poison, Sprite("poison", 0, -0.3f, -0.1f, 0.5f, 0.5f));
        poison.SetActive(false);
        Child(player, Sprite("ice", 0, 0, -0.1f)).SetActive(false);
        Child(player, Sprite("stun", 0, 0.5f, -0.1f, 0.5f, 0.5f)).SetActive(false);
        // The jars are standalone bodies that PlayerControl only references. They are not children
        // of the player.
        GameObject healthJar = Body("HealthJar", 1, "Untagged", false);
        healthJar.AddComponent<HealthJar>();
        GameObject manaJar = Body("ManaJar", 1, "Untagged", false);
        manaJar.AddComponent<ManaJar>();
        Add<PlayerControl>(player, c => { c.speed = 3; c.healthJar = healthJar; c.manaJar = manaJar; });
        return player;
    }

    /// <summary>
    /// Sets the fields every enemy shares, with probabilityHasJar fixed at 40. Sound clips are
    /// named from the enemy name, for example "BatAttack" and "BatDead". The set callback runs
    /// last, so it can override any of these fields.
    /// </summary>
    static GameObject Enemy<T>(string name, float maxHealth, float damge, int coin, float attackDelay, float[] speed, float[] distance, System.Action<T> set = null) where T : AIControl
    {
        GameObject enemy = Body(name, 1, "Enemies", false);
        enemy.AddComponent<Animator>();
        Child(enemy, Sprite("Bar", 0, 0.6f, -0.1f, 1, 0.1f));
        Add<T>(enemy, e =>
        {
            e.maxHealth = maxHealth; e.damge = damge; e.coin = coin; e.attackDelay = attackDelay; e.probabilityHasJar = 40;
            e.minMaxSpeed = speed; e.minMaxDistanceToPlayer = distance;
            e.attackSound = Clip(name + "Attack"); e.deadSound = Clip(name + "Dead");
            if (set != null) set(e);
        });
        return enemy;
    }

    /// <summary>
    /// Every shot is a 0.3-scale untagged body with a 3 s lifetime, blood on, and a 2 s sequel
    /// time. Only the speed, the sequel type and whether it flies vary.
    /// </summary>
    static GameObject Shot<T>(string name, float speed, EnemySkill.SequelType sequel, bool moving = true) where T : EnemySkill
    {
        GameObject shot = Body(name, 0.3f, "Untagged", moving);
        Add<T>(shot, s => { s.speed = speed; s.timeToDestroy = 3; s.hasBlood = true; s.sequel = sequel; s.timeSequel = 2; });
        return shot;
    }

    /// <summary>
    /// numberOfEnemies is the total for the stage, numberOfLimitPerTime is the per-time cap, and
    /// the listed enemies are copied into a new list.
    /// </summary>
    static GameObject EnemyInstancePrefab(string name, EnemyInstance.InstanceType type, int number, int limit, params GameObject[] enemies)
    {
        GameObject go = new GameObject(name);
        Add<EnemyInstance>(go, e => { e.type = type; e.enemies = new List<GameObject>(enemies); e.numberOfEnemies = number; e.numberOfLimitPerTime = limit; });
        return go;
    }

    /// <summary>Resources: the six stages' maps and enemies, trees and items.</summary>
    static void MakeStagePrefabs()
    {
        // The same slow and fast arrays are assigned to several enemies, so they share one array
        // instance each.
        float[] slow = { 1.5f, 2f }, fast = { 2f, 3f };
        GameObject bat = Enemy<Bat>("Bat", 30, 5, 10, 2, slow, new[] { 3f, 4f }, b => b.bullet = Shot<BatBullet>("BatBullet", 5, EnemySkill.SequelType.Slow));
        GameObject cat = Enemy<Cat>("Cat", 20, 10, 5, 0, fast, new[] { 0f, 0f });
        // Only the PriestCircle parent gets a Rigidbody2D. Its two non-flying Circle shots are
        // placed at local x 1 and -1 after being parented.
        GameObject circles = new GameObject("PriestCircle");
        circles.AddComponent<Rigidbody2D>();
        Child(circles, Shot<CirclePriest>("Circle", 180, EnemySkill.SequelType.Poisoning, false)).transform.localPosition = new Vector3(1, 0, 0);
        Child(circles, Shot<CirclePriest>("Circle", 180, EnemySkill.SequelType.Poisoning, false)).transform.localPosition = new Vector3(-1, 0, 0);
        GameObject priest = Enemy<Priest>("Priest", 40, 8, 15, 3, slow, new[] { 3f, 4f }, e => { e.priestCircle = circles; e.bulletSpeed = 3; });
        GameObject princess = Enemy<Princess>("Princess", 50, 15, 20, 0, slow, new[] { 2f, 3f });
        // The love child is referenced by the Princess script and starts inactive.
        princess.GetComponent<Princess>().love = Child(princess, Sprite("love", 0, 0.6f, -0.1f, 0.4f, 0.4f));
        princess.GetComponent<Princess>().love.SetActive(false);
        GameObject skeleton = Enemy<Skeleton>("Skeleton", 60, 10, 20, 2, slow, new[] { 2.5f, 3.5f }, e => e.bone = Shot<Bone>("Bone", 5, EnemySkill.SequelType.Stun));
        // These events replace the skeleton's attack animations so that they fire BoneInstance and
        // DisableAttack.
        foreach (string d in new[] { "attackUp", "attackDown", "attackLeft", "attackRight" })
            skeleton.GetComponent<Animator>().events[d] = new[] { "BoneInstance", "DisableAttack" };
        GameObject boss = Enemy<Boss1>("Boss", 100, 10, 200, 3, new[] { 0.5f, 1f }, new[] { 0f, 0f }, e => e.storm = Shot<Storm>("Storm", 0, EnemySkill.SequelType.Slow));
        Child(boss, Sprite("Healing", 0, 0, -0.1f)).SetActive(false);

        // Array entry n-1 is registered for stage n. Stages 1 to 5 mix troopers; stage 6 has one
        // boss, one at a time.
        GameObject[] instances = {
            EnemyInstancePrefab("EnemyInstance1", EnemyInstance.InstanceType.Trooper, 6, 3, bat, cat),
            EnemyInstancePrefab("EnemyInstance2", EnemyInstance.InstanceType.Trooper, 6, 3, cat, priest),
            EnemyInstancePrefab("EnemyInstance3", EnemyInstance.InstanceType.Trooper, 8, 3, priest, skeleton),
            EnemyInstancePrefab("EnemyInstance4", EnemyInstance.InstanceType.Trooper, 8, 4, skeleton, princess),
            EnemyInstancePrefab("EnemyInstance5", EnemyInstance.InstanceType.Trooper, 9, 4, bat, princess, skeleton),
            EnemyInstancePrefab("EnemyInstance6", EnemyInstance.InstanceType.Boss, 1, 1, boss) };

        // The player, border, NPC, bars and skill manager are single objects shared by all six map
        // prefabs.
        GameObject player = Player();
        GameObject border = Sprite("Border", 0, 0, 0);
        border.AddComponent<Border>();
        List<GameObject> conversation = new List<GameObject>();
        // The bubbles are added in the order listed, so the conversation list follows that order.
        foreach (string say in new[] { "Come here !", "Touch the screen to cast a skill", "Good !", "Enemies are coming, kill them all", "Good bye !" })
        {
            GameObject bubble = Sprite("Conversation", 0, 0, 0, 2, 1);
            Child(bubble, Text("ConversationText", 0, 0, -0.1f, say));
            conversation.Add(bubble);
        }
        GameObject npc = Body("NPC", 1, "Untagged", false);
        npc.AddComponent<Animator>();
        Add<NPCController>(npc, n => { n.conversation = conversation; n.minMaxSpeed = new[] { 2f, 2f }; n.minMaxDistanceToPlayer = new[] { 0f, 0f }; });
        GameObject healthBar = Sprite("HealthBar", 0, 0, 0);
        Add<HealthBar>(healthBar, b => b.offset = 0.1f);
        Child(healthBar, Text("Text", 0, 0, -0.1f));
        GameObject manaBar = Sprite("ManaBar", 0, 0, 0);
        Add<ManaBar>(manaBar, b => b.offset = 0.1f);
        Child(manaBar, Text("Text", 0, 0, -0.1f));
        GameObject skillManager = new GameObject("SkillManager");
        Add<SkillManager>(skillManager, m => { m.borderNormal = Sprite("BorderNormal", 0, 0, 0); m.borderPick = Sprite("BorderPick", 0, 0, 0); m.offset = 0.1f; });

        // Each map's ground is 20 by 20 and centered at (10, -10), so it covers x 0 to 20 and y
        // -20 to 0. The invisible Collision sprite has the same size, and its renderer is off
        // while its collider stays.
        for (int n = 1; n <= 6; n++)
        {
            GameObject mapObj = new GameObject("Map" + n);
            GameObject ground = Child(mapObj, Sprite("Ground", 10, -10, 0, 20, 20));
            ground.AddComponent<MeshFilter>().mesh.bounds = new Bounds(Vector3.zero, new Vector3(20, 20, 0));
            Child(mapObj, Sprite("Collision", 10, -10, 0, 20, 20, true)).GetComponent<SpriteRenderer>().enabled = false;
            Add<MapManager>(mapObj, m =>
            {
                m.player = player; m.border = border; m.NPC = npc; m.healthBar = healthBar; m.manaBar = manaBar; m.skillManager = skillManager;
            });
            // Each stage registers a map and an enemy instance under matching numbered Resources
            // paths.
            Engine.RegisterPrefab("Prefabs/Maps/Nidavellir/Map" + n, mapObj);
            Engine.RegisterPrefab("Prefabs/EnemyInstance/Nidavellir/" + n, instances[n - 1]);
        }
        // Two tree bodies tagged "Item" are registered under Prefabs/Tree/1 and Prefabs/Tree/2.
        for (int n = 1; n <= 2; n++)
        {
            GameObject tree = Body("Tree" + n, 1, "Item", false);
            tree.AddComponent<Tree>();
            Engine.RegisterPrefab("Prefabs/Tree/" + n, tree);
        }
        Engine.RegisterPrefab("Prefabs/Item/14", Sprite("Treasure", 0, 0, 0, 1, 1, true, "Item"));
        Engine.RegisterPrefab("Prefabs/Item/20", Sprite("Rock", 0, 0, 0, 1, 1, true, "Item"));
    }

    /// <summary>
    /// Builds the map scene afresh on each load, while the prefabs it points to come from the
    /// shared map field.
    /// </summary>
    static void Map()
    {
        MapPrefabs p = map;
        GameObject camera = Camera2D();
        Add<Information>(new GameObject("Information"));
        Add<StageInformation>(new GameObject("StageInformation"));
        Add<SoundManager>(new GameObject("SoundManager"));
        Add<SoundList>(new GameObject("SoundList"), s =>
        {
            // The clip order must match the indices below; for example c[10] is "winer" and c[11]
            // is "failure".
            AudioClip[] c = Clips("moving", "click", "jar", "dragon", "lightning", "groundImpact", "fireBall", "fireArc", "flame", "flameFire", "winer", "failure");
            s.moving = c[0]; s.click = c[1]; s.jar = c[2]; s.dragon = c[3]; s.lightning = c[4]; s.groundImpact = c[5];
            s.fireBall = c[6]; s.fireArc = c[7]; s.flame = c[8]; s.flameFire = c[9]; s.winer = c[10]; s.failure = c[11];
        });
        Add<TextList>(new GameObject("TextList"), t => { t.playerText = p.playerText; t.enemyText = p.enemyText; t.coinText = p.coinText; t.sequelText = p.sequelText; });
        Object.Instantiate(p.skills.gameObject).name = "ListSkill";
        Add<UIManager>(new GameObject("UIManager"), u => { u.winTable = p.winTable; u.loseTable = p.loseTable; u.quitTable = p.quitTable; });
        Add<TouchStage>(new GameObject("TouchStage"));
        // The Dpad and its arrows are children of the camera, so they keep their place on screen
        // as the camera moves. Only the four arrows carry colliders.
        GameObject dpad = Child(camera, Sprite("Dpad", 0, 0, 0));
        dpad.AddComponent<DpadControl>();
        Child(dpad, Sprite("Button", 0, 0, -0.2f, 0.3f, 0.3f));
        GameObject left = Child(dpad, Sprite("LeftArrow", -0.33f, 0, -0.1f, 0.33f, 0.33f, true));
        GameObject right = Child(dpad, Sprite("RightArrow", 0.33f, 0, -0.1f, 0.33f, 0.33f, true));
        GameObject up = Child(dpad, Sprite("UpArrow", 0, 0.33f, -0.1f, 0.33f, 0.33f, true));
        GameObject down = Child(dpad, Sprite("DownArrow", 0, -0.33f, -0.1f, 0.33f, 0.33f, true));
        Add<TouchHandle>(Child(camera, new GameObject("TouchHandle")), t => { t.leftArr = left; t.rightArr = right; t.upArr = up; t.downArr = down; });
        // The "Items" root and the camera's "Skills" child are created empty. Nothing in this
        // scene builder fills them.
        new GameObject("Items");
        Child(camera, new GameObject("Skills"));
        // With the camera at z -10, local z 5 puts this text at world z -5.
        Child(camera, Text("NumberOfEnemies", 0, 4.3f, 5)).AddComponent<NumberOfEnemiesText>();
        Add<Avatar>(Child(camera, Sprite("Avatar", 0, 0, 0)), a => { a.avaType = Avatar.Type.Avatar; a.offset = 0.1f; });
        Add<Avatar>(Child(camera, Sprite("AvatarBorder", 0, 0, 0)), a => { a.avaType = Avatar.Type.Border; a.offset = 0.1f; });
        new GameObject("MapInstance").AddComponent<MapInstance>();
    }
}
