/*
 * Drives a scripted guide character that walks to a fixed tile, shows a chain of speech-bubble
 * prefabs from the conversation list, then walks to a second tile and removes itself. Update
 * steers toward the object held in playerTransform until the positions match, then advances the
 * NPCStage state machine. The player's trigger contact and a screen touch (registered with
 * TouchHandle in Start) move it through the first two stages, and the last three advance on a
 * timer. Leaving the final stage also turns on enemy spawning.
 */
using System.Collections.Generic;
using UnityEngine;

// ReSharper disable once InconsistentNaming
public class NPCController : AIControl {

    /// <summary>
    /// Needs at least five prefabs: indices 0 to 4 are shown in stage order, one per stage up to
    /// GoodBye.
    /// </summary>
    public List<GameObject> conversation = new List<GameObject>();
    private GameObject conver;
    private NPCStage stage = NPCStage.None;
    /// <summary>
    /// Seconds accumulated by WaitAndChangeStage; reset to zero at each timed stage change, so
    /// every timed stage waits its own full interval.
    /// </summary>
    private float currentTime;
    private bool endStage;

    private enum NPCStage {
        None = -1, Come_Here = 0, Touch_Screen = 1, Good = 2, Discover = 3, GoodBye = 4,
        Done = 5,
    }

	private void Start () {
        Tile.SetSize(gameObject, 0.7f);
        tf = transform;
        anim = GetComponent<Animator>();
        Init();

        mapTile = MapManager.main.MapTile;

        // An empty object placed at tile [4, 16] is stored as playerTransform, and Update treats
        // the NPC as arrived once it reaches this object's position.
        var tTransform = new GameObject();
        tTransform.transform.position = MapManager.main.MapTile[4, 16].Position;
        playerTransform = tTransform.transform;

        FindWay();
        TouchHandle.instance.AddTouchEvent(TouchMap);

    }

	private void Update () {
        MapManager.SetSortingOrder(sr, tf);
        if (tf.position != playerTransform.position) {
            GoToDestination();
        }
        else {
            // Set only after GoToEnd has moved the marker, so arriving now means the second walk
            // is over; the marker, the touch handler and the NPC are all removed.
            if (endStage) { 
                Destroy(playerTransform.gameObject);
                TouchHandle.instance.RemoveTouchEvent(TouchMap);
                Destroy(gameObject); 
            }
            anim.Play("stayDown");

            switch (stage) {
                case NPCStage.None:
                    stage = NPCStage.Come_Here;
                    break;
                case NPCStage.Come_Here://0
                    // ReferenceEquals bypasses Unity's overloaded null check, so the first bubble
                    // is created only once while the NPC waits in Come_Here.
                    if (ReferenceEquals(conver, null)) {
                        conver = Instantiate(conversation[0], new Vector2(tf.position.x, tf.position.y + Tile.size), Quaternion.identity) as GameObject;
                        conver.transform.parent = tf;
                        Tile.SetSize(conver, 1.4f);
                    }
                    break;
                case NPCStage.Touch_Screen://1
                    break;
                case NPCStage.Good://2
                    WaitAndChangeStage(NPCStage.Discover);
                    break;
                case NPCStage.Discover:
                    WaitAndChangeStage(NPCStage.GoodBye);
                    break;
                case NPCStage.GoodBye:
                    WaitAndChangeStage(NPCStage.Done);
                    break;
                case NPCStage.Done:
                    if (!endStage) {
                        GoToEnd();
                        endStage = true;
                    }
                    break;
                default:
                    break;
            }
        }
	}

    private void TouchMap() {
        if (stage == NPCStage.Touch_Screen) {
            RefreshConver(2);
            stage = NPCStage.Good;
        }
    }

    private void RefreshConver(int indexToInstance) {
        var cacheConver = conver;

        // The new bubble is created before the old one is destroyed, so conver always refers to a
        // live bubble; it is parented to the NPC one tile above it.
        conver = Instantiate(conversation[indexToInstance], new Vector2(tf.position.x, tf.position.y + Tile.size), Quaternion.identity) as GameObject;
        conver.transform.parent = tf;
        Tile.SetSize(conver, 1.4f);

        Destroy(cacheConver);
    }

    private void WaitAndChangeStage(NPCStage stageToChange ) {
        currentTime += Time.deltaTime;
        // Each timed stage waits over 4 seconds, so Good to Discover to GoodBye to Done takes just
        // over 12 seconds in all.
        if (currentTime > 4) {
            currentTime = 0.0f;
            // Done has no bubble of its own, so the GoodBye bubble stays up until GoToEnd hides
            // it.
            if (stageToChange < NPCStage.Done) {
                RefreshConver((int)stageToChange);
            }
            stage = stageToChange;
        }
    }

    private void GoToEnd() {
        conver.SetActive(false);
        playerTransform.position = MapManager.main.MapTile[9, 19].Position;

        // MapManager does not start enemy spawning on the stage that creates this NPC, so it
        // begins here.
        EnemyInstance.main.StartInstancce = true;
        FindWay();
    }

    private void OnTriggerStay2D(Collider2D col) {
        // The player's contact counts only after the NPC has arrived and shown its first bubble;
        // contact during the walk or in later stages does nothing.
        if (stage == NPCStage.Come_Here && col.tag == "Player") {
            RefreshConver(1);
            stage = NPCStage.Touch_Screen;
        }
    }
}
