/*
 * Frame is the shared base for the store's panels: it caches the world screen size from
 * Background.main, spawns the panel object and leaves sizing and placement to subclasses. Each
 * subclass constructor runs InstanceFrame, SetSize and SetPos in that order, since SetSize reads
 * the new object's renderer and SetPos uses its frameWidth; FrameManager calls SetContentsSize and
 * SetContentsPos later. EquipmentFrame is one equipment page: it fills eight slots with the type
 * chosen by its index, lays them out in two rows, adds borders and registers each slot with
 * StoreTouches.
 */
using UnityEngine;

public abstract class Frame : MonoBehaviour {
  protected GameObject frame;
  protected Vector3 position;
  protected Vector3 scale;

  protected int index;
  
  protected float worldScreenWidth;
  protected float worldScreenHeight;

  protected float boundX;
  protected float boundY;

  protected float frameWidth;
  protected float frameHeight;

  internal Frame() {
    worldScreenWidth = Background.main.WorldScreenWidth;
    worldScreenHeight = Background.main.WorldScreenHeight;
  }

  internal int Index {
    get {return index;}
    set {index = value;}
  }

  internal Vector3 Position {
    get {return position;}
  }

  internal Transform FrameTransform {
    get {return frame.transform;}
  }

  internal abstract void SetSize();

  internal abstract void SetPos();

  internal abstract void SetContentsSize();

  internal abstract void SetContentsPos();

  internal void InstanceFrame() {
    // Spawns at the origin with the prefab's own rotation; SetPos moves it afterwards.
    frame = Instantiate(EquipmentList.main.frame, Vector3.zero, EquipmentList.main.frame.transform.rotation) as GameObject;
  }
}

public class EquipmentFrame : Frame {
  private float offsetX;
  private float offsetY;

  /// <summary>
  /// Eight slots, filled by SetContentsSize and laid out by SetContentsPos; they stay null for an
  /// index above 3.
  /// </summary>
  internal Equipment[] equipment = new Equipment[8];

  internal EquipmentFrame(int index) {
    this.index = index;
    InstanceFrame();
    SetSize();
    SetPos();
  }

  internal Equipment[] EquipmentInFrame {
    get {return equipment;}
  }

  internal override void SetSize() {
    Renderer rend = frame.GetComponent<Renderer>();
    boundX = rend.bounds.size.x;
    boundY = rend.bounds.size.y;
    // Bounds are in world units, so these factors make the panel four fifths of the screen wide
    // and three quarters high; the vertical factor goes into the z component of the scale.
    float scaleX = worldScreenWidth / boundX * 4.0f / 5.0f;
    float scaleY = worldScreenHeight / boundY * 3.0f / 4.0f;
    frame.transform.localScale = new Vector3(scaleX, 1, scaleY);
    frameWidth = 4.0f * worldScreenWidth / 5.0f;
    frameHeight = 3.0f * worldScreenHeight / 4.0f;
  }

  internal override void SetPos() {
    // Pages sit one screen width apart along x, so page 2 is at 2 × width and moving the scroll by
    // one width shows the next page.
    frame.transform.position = new Vector3(index * worldScreenWidth, 0, 5.0f);
    position = frame.transform.position;
  }

  internal override void SetContentsSize() {
    switch(index) {
      //blaze
      case 0:
        for(int i=0; i<equipment.Length; i++){
          equipment[i] = new BlazeEquipment(i);
          equipment[i].IconSize = frameHeight / 5.0f;
        }
        break;   
      //darkness
      case 1:
        for(int i=0; i<equipment.Length; i++){
          equipment[i] = new DarknessEquipment(i);
          equipment[i].IconSize = frameHeight / 5.0f;
        }
        break;   
      //light
      case 2:
        for (int i = 0; i < equipment.Length; i++) {
          equipment[i] = new LightEquipment(i);
          equipment[i].IconSize = frameHeight / 5.0f;
        }
        break;
      //item
      case 3:
        for (int i = 0; i < equipment.Length; i++) {
          equipment[i] = new Item(i);
          equipment[i].IconSize = frameHeight / 5.0f;
        }
        break;      
      default:
        break;
    }
  }

  internal override void SetContentsPos() {
    // Four icons of frameHeight/5 fill a row and the leftover width becomes four gaps, half a gap
    // at each end. For a 10 by 8 screen: frameWidth 8, frameHeight 6, icon 1.2, offsetX (8 -
    // 4.8)/4 = 0.8, offsetY 0.4.
    offsetX = (frameWidth - frameHeight / 5.0f * 4.0f) / 4.0f;
    offsetY = frameHeight / 15.0f;
    
    switch(index) {
    case 0:
    case 1:
    case 2:
    case 3:
      for (int i = 0; i < equipment.Length; i++) {
        float iconX;
        float iconY;
        if(i < 4) {
          // Slots 0 to 3 form the top row and 4 to 7 the bottom row; in the example the columns
          // fall at position.x - 3, -1, 1 and 3 and the rows at y = 2.0 and -1.0, which ignore
          // position.y since SetPos keeps it at 0.
          iconX = position.x - frameWidth / 2.0f + equipment[i].IconSize / 2.0f + offsetX / 2.0f + ((equipment[i].IconSize + offsetX) * i);
          iconY = frameHeight / 2.0f - equipment[i].IconSize / 2.0f - offsetY;
        } else {
          iconX = position.x - frameWidth / 2.0f + equipment[i].IconSize / 2.0f + offsetX / 2.0f + ((equipment[i].IconSize + offsetX) * (i-4));
          iconY = -equipment[i].IconSize / 2.0f - offsetY;
        }
        equipment[i].IconPos = new Vector3(iconX, iconY, 0.0f);
        // The name text sits 0.4 below the icon's bottom edge and the cost another 0.4 below that.
        equipment[i].TextPos = new Vector3(iconX, iconY - equipment[i].IconSize / 2.0f - 0.4f, 0.0f);
        equipment[i].CostPos = new Vector3(iconX, equipment[i].TextPos.y - 0.4f, 0);
        equipment[i].SetEquipmentCost();
        equipment[i].InstanceEquipment();
        equipment[i].SetIconSize();
        equipment[i].SetTextSize();
        InstanceBorderEquipment(i);
        StoreTouches.main.Equipment.Add(equipment[i]);
      }
      break;
    default:
      break;
    }
  }

  private void InstanceBorderEquipment(int index) {
    // ReferenceEquals skips Unity's overloaded null check; an Item whose skill is at its last
    // level has no icon and so gets no border.
    if(ReferenceEquals(equipment[index].Icon, null)) {
      return;
    }

    Vector3 borderPos = new Vector3(equipment[index].IconPos.x, equipment[index].IconPos.y, -1.0f);
    GameObject newBorder = Instantiate(EquipmentList.main.equipmentBorder, borderPos, Quaternion.identity) as GameObject;
    SpriteRenderer r = newBorder.GetComponent<SpriteRenderer>();
    float boundX = r.bounds.size.x;
    float boundY = r.bounds.size.y;
    // The border is 5% larger than the icon on each axis and is parented to the scroll so it moves
    // with the pages.
    newBorder.transform.localScale = new Vector3(equipment[index].IconSize / boundX * 1.05f, equipment[index].IconSize / boundY * 1.05f, 1);
    newBorder.transform.parent = Scroll.main.ScrollTransform;
    equipment[index].Border = newBorder;
  }
}
