/*
 * Builds a 20×20 grid of Tile cells over the map's meshes and fills it from a per-stage text file,
 * placing trees, items, enemy spawn points and the player. It then creates the HUD bars, border
 * and skill manager, plus the NPC on stage 1. Awake publishes the instance in main before any
 * Start runs, so other scripts can use MapTile, TileSize and SetSortingOrder. Start's order
 * matters: the enemy container must exist before the file is read, and SetMapPos computes tileSize
 * before SetTilePos lays out positions. Tile holds one cell's world position, grid coordinates,
 * occupancy and path-search fields, plus static helpers that scale sprites to the tile size and
 * find the nearest cell.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;

public class MapManager : MonoBehaviour {
    
    //設定單例模式
    internal static MapManager main;
    
    public GameObject player;
    public GameObject border;
    public GameObject NPC;
    public GameObject healthBar;
    public GameObject manaBar;
    public GameObject skillManager;

    /// <summary>
    /// Indexed [column, row]: the first index grows to the right, the second downward.
    /// </summary>
    private Tile[,] tileMap = new Tile[20, 20];
    private Transform tf;
    private float tileSize;
    private Transform itemsParent;//地圖上的物件

    internal Tile[,] MapTile {
        get { return tileMap; }
    }
    internal float TileSize {
        get { return tileSize; }
        set { tileSize = value; }
    }

    private GameObject instanceEnemy;			//實體敵人的object
    private List<string> itemList = new List<string>();	//讀取的字串檔
    
    private void Awake() {
        main = this;
    }
	private void Start () {
        tf = transform;
        InstanceEnemy();
        SetMapPos();
        SetTilePos();
        // A scene object named Items must exist, because placed trees and items are parented to
        // it.
        itemsParent = GameObject.Find("Items").transform;
        ReadItemFile();
        
        //生出各種遊戲必須物件
        GameObject obj;
        
        obj = Instantiate(healthBar) as GameObject;
        obj.transform.parent = Camera.main.gameObject.transform;
        
        obj = Instantiate(manaBar) as GameObject;
        obj.transform.parent = Camera.main.gameObject.transform;
        
        Instantiate(border, Vector2.zero, Quaternion.identity);
        
        Instantiate(skillManager);

        if (MapInstance.stageIndex == 1) {
            //在地圖0, 4產生對話NPC 
            Instantiate(NPC, tileMap[0, 4].Position, NPC.transform.rotation);
        }
        else {
            //開啟實體化敵人
            EnemyInstance.main.StartInstancce = true;
        }
        
        Camera.main.gameObject.AddComponent<CameraMovement>();
	}
    //取得地圖大小、位置並設定
    private void SetMapPos() {
        // Starts from an empty box at the origin and grows it over each child mesh's local bounds.
        Bounds bo = new Bounds(Vector3.zero, Vector3.zero);
        MeshFilter[] mfs = GetComponentsInChildren<MeshFilter>();
        foreach (MeshFilter mf in mfs) {
            bo.Encapsulate(mf.mesh.bounds);
        }
        // Puts the top-left corner of the scaled map at x = -width / 2, y = height / 2, which
        // centers the map on the origin at depth 5.
        tf.position = new Vector3(tf.localScale.x * bo.size.x / -2.0f, tf.localScale.y * bo.size.y / 2.0f, 5);

        // One twentieth of the map height: a map 10 units tall has its top at y = 5 and tileSize
        // 0.5. Tile.size shares this value with Tile.SetSize.
        tileSize = tf.position.y * 2.0f / 20.0f;
        Tile.size = tileSize;
    }
    private void SetTilePos() {
        // Starts half a tile in from the corner, so each position is a tile center: with the
        // corner at (-5, 5) and tileSize 0.5, tileMap[0, 0] is at (-4.75, 4.75) and tileMap[1, 0]
        // is at (-4.25, 4.75).
        float x = tf.position.x + tileSize / 2.0f;
        float y = tf.position.y - tileSize / 2.0f;

        for (int i = 0; i < 20; i++) {
            for (int j = 0; j < 20; j++) {
                tileMap[j, i] = new Tile(new Vector2(x + j * tileSize, y - i * tileSize), j, i);
            }
        }
    }
    /// <summary>
    /// Every line is flattened into itemList in file order before SetItemMap places anything.
    /// </summary>
    private void ReadItemFile() {
    	//取得地圖文本檔
        TextAsset ta = Resources.Load("Text/ItemInMap/" + MapInstance.worldName + "/map" + MapInstance.stageIndex, typeof(TextAsset)) as TextAsset;
    	//依換行符號讀取
        StringReader reader = new StringReader(ta.text);
        string line;
        while ((line = reader.ReadLine()) != null) {
            SetItemList(line);
        }
        reader.Close();
        SetItemMap();
    }
    //分割字串檔，存入list
    private void SetItemList(string str) {
    	//依換行符號與'-'分割字串，將每個數字放進item list
        char[] c = new char[]{'\n', '-'};
        // RemoveEmptyEntries drops gaps, so the line "0-3--0" yields the three entries 0, 3 and 0,
        // and a blank line yields none.
        string[] items = str.Split(c, StringSplitOptions.RemoveEmptyEntries);
        foreach (string item in items) {
            itemList.Add(item);
        }
    }
    //依照文本檔的數字，放置各物件
    private void SetItemMap() {
        // Expects at least 400 entries, read row by row: entry k goes to tileMap[k % 20, k / 20],
        // so entry 25 lands at column 5, row 1.
        int indexItemlist = 0;
        
        for (int i = 0; i < 20; i++) {
            for (int j = 0; j < 20; j++) {
                // Only the exact text "0" means an empty cell; every other entry is parsed as an
                // integer code.
                if (!itemList[indexItemlist].Equals("0")) {
                    int num = int.Parse(itemList[indexItemlist]);
                    GameObject item, itemGO;
                    
                    // Codes 1 to 8 load the tree prefab named by the code itself and mark the cell
                    // occupied.
                    if (num >= 1 && num <= 8) {
                        //tree
                        item = Resources.Load("Prefabs/Tree/" + itemList[indexItemlist]) as GameObject;
                        
                        itemGO = Instantiate(item, tileMap[j, i].Position, Quaternion.identity) as GameObject;
                        SetSortingOrder(itemGO);
                        itemGO.transform.parent = itemsParent;
                        tileMap[j, i].HasItem = true;
                    }
                    else if (num < 99) {
                        //item treasure stair
                        item = Resources.Load("Prefabs/Item/" + itemList[indexItemlist]) as GameObject;
                        itemGO = Instantiate(item, tileMap[j, i].Position, Quaternion.identity) as GameObject;
                        // Codes 25 and 26 keep their prefab's sorting order and leave the cell
                        // unoccupied, unlike the other item codes.
                        if (num != 25 && num != 26) {
                            SetSortingOrder(itemGO);
                        }

                        //treasure scale is 3
                        if (num == 14) {
                            Tile.SetSize(itemGO, 3.0f);
                        } else {
                            Tile.SetSize(itemGO, 1.0f);
                        }
                        itemGO.transform.parent = itemsParent;
                        if (num != 25 && num != 26) {
                            tileMap[j, i].HasItem = true;
                        }
                    }
                    else if (num == 99) {
                        //border
                        tileMap[j, i].HasItem = true;
                    }
                    else if (num == 100) {
                        //instance enemy
                        itemGO = new GameObject();
                        itemGO.transform.position = tileMap[j, i].Position;
                        itemGO.transform.parent = instanceEnemy.transform;
                    }
                    else if (num == 101) {
                        //player
                        Instantiate(player, tileMap[j, i].Position, player.transform.rotation);

                    }
                }
                // Advances for every cell, empty or not, so file entries stay aligned with grid
                // cells.
                indexItemlist++;
            }
        }
    }
    private void InstanceEnemy() {
        // Loads the prefab at Prefabs/EnemyInstance/<worldName>/<stageIndex> and places its
        // instance at the origin.
        GameObject enemy = Resources.Load("Prefabs/EnemyInstance/" + MapInstance.worldName + "/" + MapInstance.stageIndex) as GameObject;
        instanceEnemy = Instantiate(enemy, Vector2.zero, Quaternion.identity) as GameObject;
    }
    internal static void SetSortingOrder(GameObject obj) {
        // Objects lower on screen get a higher order and draw in front. TileSize * 10 is the map's
        // top edge, so with tileSize 0.5 an object at y = 3 gets (3 - 5) * -10 = 20.
        obj.GetComponent<Renderer>().sortingOrder = Mathf.RoundToInt((obj.transform.position.y - main.TileSize * 10.0f) * -10);
    }
    internal static void SetSortingOrder(SpriteRenderer sr, Transform objTransform) {
        // Same formula for a renderer the caller already holds; moving characters such as
        // NPCController call it every frame.
        sr.sortingOrder = Mathf.RoundToInt((objTransform.position.y - main.TileSize * 10.0f) * -10);
    }
}

public class Tile {
    /// <summary>
    /// World size of one tile, shared by all tiles; MapManager.SetMapPos sets it and SetSize reads
    /// it.
    /// </summary>
    internal static float size;
    
    private Vector2 position;	//地圖座標
    internal Vector2 Position {
        get { return position; }
        set { position = value; }
    }
    
    private bool hasItem;
    internal bool HasItem {
        get { return hasItem; }
        set { hasItem = value; }
    }
    
    private int x;
    private int y;
    internal int X {
        get { return x; }
        set { x = value; }
    }
    internal int Y {
        get { return y; }
        set { y = value; }
    }
    
    private float cost;
    internal float Cost {
        get { return cost; }
        set { cost = value; }
    }
    
    private Tile parent;
    internal Tile Parent {
        get { return parent; }
        set { parent = value; }
    }
    
    private bool isParent;
    internal bool IsParent {
        get { return isParent; }
        set { isParent = value; }
    }
    

    public Tile(Vector2 position, int x, int y) {
        this.position = position;
        this.x = x;
        this.y = y;
    }

    internal static void SetSize(GameObject obj, float ratio) {
        // Resets scale first so the bounds measure the sprite at scale 1: a sprite 2 units tall
        // with size 0.5 and ratio 1.4 gets scale 0.35 and ends 0.7 units tall.
        obj.transform.localScale = new Vector3(1, 1, 1);
        SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
        float x = size / sr.bounds.size.y * ratio;
        obj.transform.localScale = new Vector3(x, x, 1);
    }
    
    //取得離該位置最近的Tile
    internal static Tile OnTile(Vector2 pos) {
    	// Checks all 400 cells; because the comparison is strict, an equal distance keeps the cell
    	// found first.
    	Tile targetTile = null;
        float shortestDistance = Mathf.Infinity;
        Tile[,] tileMap = MapManager.main.MapTile;
        
        for (int i = 0; i < 20; i++) {
            for (int j = 0; j < 20; j++) {
                float distance = Vector2.Distance(tileMap[i, j].Position, pos);
                if (distance < shortestDistance) {
                    shortestDistance = distance;
                    targetTile = tileMap[i, j];
                }
            }
        }
        return targetTile;
    }
    //複製Tile資料，回傳複製完的Tile
    internal static Tile CopyTile(Tile source) {
        // Copies position, coordinates and hasItem; cost is set to 0, and parent and isParent keep
        // their defaults of null and false.
        Tile newTile = new Tile(source.position, source.x, source.y);
        newTile.cost = 0.0f;
        newTile.hasItem = source.hasItem;
        return newTile;
    }
}
