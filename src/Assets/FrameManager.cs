/*
 * Sets up the store screen at start: four scrolling equipment pages, fixed health, mana and coin
 * panels, two page arrows and an exit shield. It then hands its pick and exit callbacks, plus the
 * dialog's buy and cancel, to StoreTouches. Each frame, Update hides the left arrow while page 0
 * rests at its start and hides the right arrow once page 3 has moved onto that spot. Awake sets
 * the static main reference so other scripts can reach the instance.
 */
using UnityEngine;

public class FrameManager : MonoBehaviour {
	internal static FrameManager main;
  public GameObject leftArrow;
  public GameObject rightArrow;
  public GameObject shieldExit;
  public GameObject textNote;

  private GameObject newLeftArr;
  private GameObject newRightArr;

  /// <summary>
  /// Indices 0 to 3 are equipment pages, 4 health, 5 mana and 6 coin.
  /// </summary>
  private Frame[] framesArray = new Frame[7];

  private Equipment equipmentPicking;
  private GameObject pickDialog;

  private bool isExit;

  internal Frame[] FramesArray {
    get {return framesArray;}
  }
  internal Equipment EquipmentPicking {
    get {return equipmentPicking;}
    set {equipmentPicking = value;}
  }
  internal GameObject PickDialog {
    get {return pickDialog;}
    set {pickDialog = value;}
  }

  void Awake() {
		main = this;
	}

	// Use this for initialization
	void Start () {
    CreateFrames();
    CreateArrows();
    InstanceShield();
    
    StoreTouches.main.AddEvent(PickEquipment, Exit, EquipmentDialog.Buy, EquipmentDialog.Cancel);
  }
	
	// Update is called once per frame
	void Update () {
    if(framesArray[0].FrameTransform.position == framesArray[0].Position) { 
      newLeftArr.SetActive(false);
    } else {
      newLeftArr.SetActive(true);
    }

    if(framesArray[3].FrameTransform.position == framesArray[0].Position) { 
      newRightArr.SetActive(false);
    } else {
      newRightArr.SetActive(true);
    }
   }

  private void CreateFrames() {
    //equipment frame
    for(int i=0; i<4; i++) {
      framesArray[i] = new EquipmentFrame(i);
    }

    // The scroll object is placed at page 3's position before the pages are parented to it.
    Scroll.main.ScrollTransform.position = framesArray[3].Position;

    //health, mana coin
    framesArray[4] = new HealthFrame(4);
    framesArray[5] = new ManaFrame(5);
    framesArray[6] = new CoinFrame(6);

    for(int i=0; i<framesArray.Length; i++) {
      // Only the pages are parented to the scroll; the health, mana and coin panels stay fixed on
      // screen.
      if(i < 4) {
        framesArray[i].FrameTransform.parent = Scroll.main.ScrollTransform;
      }
      framesArray[i].SetContentsSize();
      framesArray[i].SetContentsPos();
    }
  }
  
  private void CreateArrows() {
    newLeftArr = Instantiate(leftArrow) as GameObject;
    newRightArr = Instantiate(rightArrow) as GameObject;
    SetArrowSize(newLeftArr);
    SetArrowSize(newRightArr);
    float scale = Background.main.WorldScreenWidth;

    // Arrows are a twentieth of the screen width and sit that far in from each edge: for a width
    // of 10, at x = -4.5 and 4.5, in front at z = -5.
    float arrPos = scale / 20.0f;
    newLeftArr.transform.position = new Vector3(-scale/2f + arrPos, 0f, -5f);
    newRightArr.transform.position = new Vector3(scale/2f - arrPos, 0f, -5f);

    StoreTouches.main.LeftArrow = newLeftArr;
    StoreTouches.main.RightArrow = newRightArr;
  }

  private void SetArrowSize(GameObject arrow) {
    SpriteRenderer rend = arrow.GetComponent<SpriteRenderer>();
    float boundX = rend.bounds.size.x;
    float scale = Background.main.WorldScreenWidth / (boundX*20f);
    arrow.transform.localScale = new Vector3(scale, scale, 1);
  }

  private void InstanceShield() {
    Vector3 pos = new Vector3(-Background.main.WorldScreenWidth/2.0f + 1f, -Background.main.WorldScreenHeight/2.0f + 1.2f, -5.0f);
    GameObject exit = Instantiate(shieldExit, pos, shieldExit.transform.rotation) as GameObject;

    pos = new Vector3(pos.x, pos.y + 1f, pos.z);
    GameObject text = Instantiate(EquipmentList.main.textMesh, pos, Quaternion.identity) as GameObject;
    text.GetComponent<TextMesh>().text = "Exit";
    text.GetComponent<TextMesh>().color = Color.red;

    StoreTouches.main.ExitShield = exit;
  }

  private void Exit() {
    // The isExit flag lets only the first exit play the sound and spawn the arrow, and afterwards
    // also stops PickEquipment from opening dialogs.
    if(!isExit) {
      isExit = true;

      SoundManager.main.PlaySound(StoreSoundList.main.arrow);
      EquipmentDialog.Cancel();
      Instantiate(EquipmentList.main.arrow, Vector2.zero, EquipmentList.main.arrow.transform.rotation);
    }
  }

  private void PickEquipment() {
    // A dialog opens only while no reference is held; with ReferenceEquals a destroyed dialog
    // still blocks until the reference is cleared through PickDialog.
    if(ReferenceEquals(pickDialog, null) && !isExit) {
      pickDialog = Instantiate(EquipmentList.main.equipmentInformation, new Vector3(0.0f, 0.0f, -5.0f), Quaternion.identity) as GameObject;
    }
  }
}
