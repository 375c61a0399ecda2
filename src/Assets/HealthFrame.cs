/*
 * Builds the health panel in the top-left corner, mirroring the coin panel, with a green bar, a
 * heart icon and a yellow text. The text is static so RefreshHealthText, called after purchases,
 * can update it once SetContentsSize has run.
 */
using UnityEngine;

public class HealthFrame : Frame {
  private GameObject healthBar;
  
  private float sizeX;
  private float sizeY;

  internal static TextMesh text;
  internal HealthFrame(int index) {
    this.index = index;
    InstanceFrame();
    SetSize();
    SetPos();
  }

  internal override void SetSize() {
    Renderer rend = frame.GetComponent<Renderer>();
    boundX = rend.bounds.size.x;
    boundY = rend.bounds.size.y;
    float scaleX = worldScreenWidth / (boundX * 5.0f);
    float scaleY = worldScreenHeight / (boundY * 15.0f);
    frame.transform.localScale = new Vector3(scaleX, 1, scaleY);
    frameWidth = worldScreenWidth / 5.0f;
  }

  internal override void SetPos() {
    // The left edge is inset by a fifteenth of the width; on a 10 by 6 screen the centre is at x =
    // -3.333, y = 2.6.
    Vector2 pos = new Vector2(-worldScreenWidth / 2.0f + worldScreenWidth / 15.0f + frameWidth / 2.0f, worldScreenHeight / 2.0f - worldScreenHeight / 15.0f);
    frame.transform.position = new Vector3(pos.x, pos.y, 5);
  }

  internal override void SetContentsSize() {
    healthBar = Instantiate(EquipmentList.main.bar, Vector2.zero, Quaternion.identity) as GameObject;
    SpriteRenderer healthBarRenderer = healthBar.GetComponent<SpriteRenderer>();
    sizeX = worldScreenWidth / 5.0f;
    // The bar is as wide as the panel and 98% of its height.
    sizeY = worldScreenHeight / 15.0f * 0.98f;
    healthBar.transform.localScale = new Vector3(sizeX / healthBarRenderer.bounds.size.x, sizeY / healthBarRenderer.bounds.size.y, 1);
    healthBarRenderer.color = Color.green;

    float posX = frame.transform.position.x - frameWidth / 2.0f - 0.3f;
    Vector2 heartPos = new Vector2(posX, frame.transform.position.y);
    Instantiate(EquipmentList.main.heart, heartPos, Quaternion.identity);

    Vector3 textPos = new Vector3(frame.transform.position.x, frame.transform.position.y, -1.0f);
    GameObject newText = Instantiate(EquipmentList.main.textMesh, textPos, Quaternion.identity) as GameObject;
    text = newText.GetComponent<TextMesh>();
    text.color = Color.yellow;
  }

  internal override void SetContentsPos() {
    healthBar.transform.position = new Vector3(frame.transform.position.x - sizeX / 2.0f + 0.08f, frame.transform.position.y - 0.03f, 0);
  }

  internal static void RefreshHealthText() {
    float maxHealth = 0.0f;
    // Shown health is the sum of HealthUp over equipped items plus the base maximum, cut to an
    // integer: base 100 with +5.5 and +3 gives 108.5, shown as 108/108. Empty slots are skipped.
    foreach(PlayerEquipment p in PlayerEquipmentManager.main.Equipment) {
      if(!ReferenceEquals(p.PlayerEqu, null)) {
        maxHealth += p.PlayerEqu.HealthUp;
      }
    }
    maxHealth += Information.main.MaxHealth;
    text.text = ((int)maxHealth).ToString() + "/" + ((int)maxHealth).ToString();
  }
}
