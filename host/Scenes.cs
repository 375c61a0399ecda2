// The scenes as Unity would load them: their objects, the scripts on them with their public fields
// set as the scene sets them, and the prefabs those scripts instantiate. Art is blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Host;

public static partial class Scenes
{
    /// <summary>
    /// These eight slot names are joined to each set name to give 24 equipment names, such as
    /// "BlazeHat".
    /// </summary>
    static readonly string[] slots = { "Hat", "Robe", "Bracelet", "Glove", "Pants", "Belt", "Shoes", "Weapon" };

    /// <summary>
    /// Each scene is stored as a builder that runs when the scene loads. Host.Start calls this
    /// once.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("menu", Menu);
        Engine.RegisterScene("loading", Loading);
        Engine.RegisterScene("chooseMap", ChooseMapScene);
        Engine.RegisterScene("store", Store);
        RegisterMap();
    }

    /// <summary>
    /// Builds a 3 by 1 touchable sprite whose UIButton calls onClick when a touch ends on it, with
    /// the name shown as a label.
    /// </summary>
    static void Button(string name, float x, float y, System.Action onClick)
    {
        GameObject go = Sprite(name, x, y, 0, 3f, 1f, true);
        Add<UIButton>(go, b => b.onClick = onClick);
        Child(go, Text(name + "Text", 0, 0, -0.1f, name));
    }

    /// <summary>
    /// The buttons bind methods of this one MenuTouch, so it has to be created before them.
    /// </summary>
    static void Menu()
    {
        Camera2D();
        Add<AdController>(new GameObject("AdController"));
        MenuTouch menu = Add<MenuTouch>(new GameObject("MenuTouch"));
        Add<MenuPlanet>(Sprite("Planet", 3, 2, 1, 2, 2));
        Button("Play", 0, 1.5f, menu.Play);
        Button("Store", 0, 0, menu.Store);
        Button("Quit", 0, -1.5f, menu.Quit);
        Button("Share", 0, -3f, menu.Share);
    }

    /// <summary>
    /// Built on the first load of the loading scene and reused on every later load.
    /// </summary>
    static GameObject[] loadingBackgrounds;

    static void Loading()
    {
        if (loadingBackgrounds == null)
            loadingBackgrounds = Prefab(() => new[] { Sprite("LoadingBackground1", 0, 0, 5, 18, 10), Sprite("LoadingBackground2", 0, 0, 5, 18, 10), Sprite("LoadingBackground3", 0, 0, 5, 18, 10) });
        Camera2D();
        Add<LoadingScreen>(new GameObject("LoadingScreen"));
        Add<LoadingManager>(new GameObject("LoadingManager"), m => m.background = loadingBackgrounds);
        Text("LoadingText", 0, -3, 0, "Loading...");
    }

    static void ChooseMapScene()
    {
        Camera2D();
        Add<StageInformation>(new GameObject("StageInformation"));
        Add<TouchStage>(new GameObject("TouchStage"));
        // The six stage sprites sit at x -5, -3, -1, 1, 3 and 5 and are labelled 1 to 6.
        GameObject[] stages = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            stages[i] = Sprite("Stage" + (i + 1), -5 + i * 2, 0, 0, 1.5f, 1.5f, true);
            Child(stages[i], Text("Stage" + (i + 1) + "Text", 0, 0, -0.1f, (i + 1).ToString()));
        }
        GameObject back = Sprite("Back", -7, -4, 0, 1.5f, 0.8f, true);
        Add<ChooseMap>(new GameObject("ChooseMap"), c => { c.stages = stages; c.back = back; });
    }

    /// <summary>
    /// Built on the first store load and shared by later loads.
    /// </summary>
    static StorePrefabs store;

    class StorePrefabs
    {
        public GameObject leftArrow, rightArrow, shield, textNote, arrow, dialog;
        public GameObject playerEquipmentBorder, equipmentBorder, frame, textMesh, bar, coin, heart, mana;
        /// <summary>
        /// Nine lists each, one per row of names in MakeStorePrefabs, in the same order as shelves.
        /// </summary>
        public List<GameObject>[] icons = new List<GameObject>[9], texts = new List<GameObject>[9];
    }

    static readonly string[] shelves = { "Blaze", "Darkness", "Light", "Item", "FireBall", "FireArc", "Flame", "GroundImpact", "Dragon" };

    static StorePrefabs MakeStorePrefabs()
    {
        StorePrefabs p = new StorePrefabs();
        p.leftArrow = Sprite("LeftArrow", 0, 0, 0, 1, 1, true);
        p.rightArrow = Sprite("RightArrow", 0, 0, 0, 1, 1, true);
        p.shield = Sprite("Exit", 0, 0, 0, 1, 1.2f, true, "Shield");
        p.textNote = Text("TextNote", 0, 0, 0);
        p.arrow = Sprite("Arrow", 0, 0, 0, 1.2f, 0.2f, true);
        p.arrow.AddComponent<Rigidbody2D>();
        p.arrow.AddComponent<Arrow>();
        p.dialog = Sprite("EquipmentDialog", 0, 0, 0);
        p.dialog.AddComponent<EquipmentDialog>();
        Child(p.dialog, Sprite("Buy", -0.25f, -0.4f, -0.1f, 0.3f, 0.1f, true));
        Child(p.dialog, Sprite("Cancel", 0.25f, -0.4f, -0.1f, 0.3f, 0.1f, true));
        p.playerEquipmentBorder = Sprite("PlayerEquipmentBorder", 0, 0, 0);
        p.equipmentBorder = Sprite("EquipmentBorder", 0, 0, 0);
        p.frame = Sprite("Frame", 0, 0, 0);
        p.textMesh = Text("Text", 0, 0, 0);
        p.bar = Sprite("Bar", 0, 0, 0);
        p.coin = Sprite("Coin", 0, 0, 0, 0.5f, 0.5f);
        p.heart = Sprite("Heart", 0, 0, 0, 0.5f, 0.5f);
        p.mana = Sprite("Mana", 0, 0, 0, 0.5f, 0.5f);
        // The names add up to 24 equipment, 3 items and 16 skill levels. FireBall starts at Lv2
        // because Information's FireBallLevel defaults to 1.
        string[][] names = {
            slots.Select(s => "Blaze" + s).ToArray(), slots.Select(s => "Darkness" + s).ToArray(), slots.Select(s => "Light" + s).ToArray(),
            new[] { "BookOfApollo", "BookOfAthena", "OrbOfFire" },
            new[] { "FireBallLv2", "FireBallLv3", "FireBallLv4" }, new[] { "FireArcLv1", "FireArcLv2", "FireArcLv3", "FireArcLv4" },
            new[] { "FlameLv1", "FlameLv2", "FlameLv3" }, new[] { "GroundImpactLv1", "GroundImpactLv2", "GroundImpactLv3" },
            new[] { "DragonLv1", "DragonLv2", "DragonLv3" } };
        for (int i = 0; i < names.Length; i++)
        {
            // Icons are 1 by 1 and touchable. Their text sprites are 2 by 0.5 and have no
            // collider.
            p.icons[i] = names[i].Select(n => Sprite(n, 0, 0, 0, 1, 1, true)).ToList();
            p.texts[i] = names[i].Select(n => Sprite(n + "Text", 0, 0, 0, 2, 0.5f)).ToList();
        }
        return p;
    }

    static List<int> Costs(params int[] costs) { return costs.ToList(); }

    static void Store()
    {
        if (store == null) store = Prefab(MakeStorePrefabs);
        StorePrefabs p = store;
        Camera2D();
        Add<Background>(Sprite("Background", 0, 0, 10), b => { b.offset = 1; b.zPos = 10; });
        Add<Information>(new GameObject("Information"));
        Add<StoreSoundList>(new GameObject("StoreSoundList"), s =>
        {
            s.click = Clip("click"); s.healthUp = Clip("healthUp"); s.manaUp = Clip("manaUp");
            s.cannotBuy = Clip("cannotBuy"); s.bought = Clip("bought"); s.arrow = Clip("arrow");
        });
        Add<SoundManager>(new GameObject("SoundManager"));
        Add<StoreTouches>(new GameObject("StoreTouches"));
        Add<EquipmentList>(new GameObject("EquipmentList"), e =>
        {
            e.blazeEquipment = p.icons[0]; e.darknessEquipment = p.icons[1]; e.lightEquipment = p.icons[2]; e.items = p.icons[3];
            e.fireBall = p.icons[4]; e.fireArc = p.icons[5]; e.flame = p.icons[6]; e.groundImpact = p.icons[7]; e.dragon = p.icons[8];
            e.blazeText = p.texts[0]; e.darknessText = p.texts[1]; e.lightText = p.texts[2]; e.itemText = p.texts[3];
            e.fireBallText = p.texts[4]; e.fireArcText = p.texts[5]; e.flameText = p.texts[6]; e.groundImpactText = p.texts[7]; e.dragonText = p.texts[8];
            // Each cost list has as many entries as its name row: 8, 8, 8, 3, 3, 4, 3, 3, 3.
            e.blazeCost = Costs(300, 300, 300, 300, 300, 300, 300, 300);
            e.darknessCost = Costs(1500, 1500, 1500, 1500, 1500, 1500, 1500, 1500);
            e.lightCost = Costs(5000, 5000, 5000, 5000, 5000, 5000, 5000, 5000);
            e.itemCost = Costs(100, 100, 200);
            e.fireBallCost = Costs(500, 1000, 2000);
            e.fireArcCost = Costs(300, 600, 1200, 2400);
            e.flameCost = Costs(500, 1000, 2000);
            e.groundImpactCost = Costs(500, 1000, 2000);
            e.dragonCost = Costs(1000, 2000, 4000);
            e.playerEquipmentBorder = p.playerEquipmentBorder; e.equipmentBorder = p.equipmentBorder; e.frame = p.frame;
            e.textMesh = p.textMesh; e.bar = p.bar; e.arrow = p.arrow; e.coin = p.coin; e.heart = p.heart; e.mana = p.mana;
            e.equipmentInformation = p.dialog;
        });
        Add<FrameManager>(new GameObject("FrameManager"), f =>
        {
            f.leftArrow = p.leftArrow; f.rightArrow = p.rightArrow; f.shieldExit = p.shield; f.textNote = p.textNote;
        });
        Add<Scroll>(new GameObject("Scroll"), s => s.speed = 40);
        Add<PlayerEquipmentManager>(new GameObject("PlayerEquipmentManager"), m => m.offset = 0.2f);
        // The note text is hidden by disabling its renderer, not by deactivating the object.
        GameObject note = Text("TextNote", 0, -3, -6);
        note.GetComponent<Renderer>().enabled = false;
        note.AddComponent<TextNote>();
        Add<Door>(Sprite("LeftDoor", 0, 0, -10), d => { d.type = Door.DoorType.LeftDoor; d.speed = 10; });
        Add<Door>(Sprite("RightDoor", 0, 0, -10), d => { d.type = Door.DoorType.RightDoor; d.speed = 10; });
    }
}
