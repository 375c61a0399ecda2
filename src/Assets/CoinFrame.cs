/*
 * Builds the coin panel in the top-right corner and keeps its text current. The constructor sizes
 * and places a frame a fifth of the screen wide. SetContentsPos then adds a coin icon and a yellow
 * text showing Information.main.Coin with thousands separators. The text reference is static, so
 * RefeshCoin works only after SetContentsPos has run.
 */
using UnityEngine;

public class CoinFrame : Frame {
  private static TextMesh coinText;
  
  internal CoinFrame(int index) {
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
    // The panel is inset from the right and top edges by a fifteenth of the screen; on a 10 by 6
    // world screen its centre lands at x = 5 - 0.667 - 1 = 3.333 and y = 3 - 0.4 = 2.6.
    Vector2 pos = new Vector2(worldScreenWidth / 2.0f - worldScreenWidth / 15.0f - frameWidth / 2.0f, worldScreenHeight / 2.0f - worldScreenHeight / 15.0f);
    frame.transform.position = new Vector3(pos.x, pos.y, 5);
  }

  internal override void SetContentsSize() {

  }

  internal override void SetContentsPos() {
    float coinPosX = frame.transform.position.x - frameWidth / 2.0f;
    Vector2 coinPos = new Vector2(coinPosX, frame.transform.position.y);
    Instantiate(EquipmentList.main.coin, coinPos, Quaternion.identity);

    Vector3 textPos = new Vector3(frame.transform.position.x, frame.transform.position.y, -1.0f);
    coinText = (Instantiate(EquipmentList.main.textMesh, textPos, Quaternion.identity) as GameObject).GetComponent<TextMesh>();
    RefeshCoin();
    coinText.color = Color.yellow;
  }

  /// <summary>
  /// Inserts a comma every three digits counting from the right: 1234567 gets commas at 4 and then
  /// 1, giving 1,234,567, while numbers of three digits or fewer come back unchanged.
  /// </summary>
  private static string ConvertCoin(int coin) {
    string convert = coin.ToString();
    for(int i=convert.Length-3; i>0; i-=3) {
      convert = convert.Insert(i, ",");
    }
    return convert;
  }

  internal static void RefeshCoin() {
    coinText.text = ConvertCoin(Information.main.Coin);
  }
}
