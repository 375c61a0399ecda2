/*
 * Store slots for consumable upgrades: slots 0 to 2 raise health, mana and damage by fixed
 * amounts, and slots 3 to 7 buy the next level of a skill. The skill slots pick prefab, text and
 * cost from EquipmentList arrays indexed by the current level in Information.main, and show
 * nothing once that level reaches its cap. BuyItem applies the purchase; for skills it swaps icon
 * and text for the next level, or removes the slot's objects after the final level.
 */
using UnityEngine;

public class Item : Equipment {
  internal Item(int index) {
    this.index = index;
  }

  internal override void InstanceEquipment() {
    // index is the slot number EquipmentFrame passes to the constructor.
    switch(index) {
      //health
    case 0:
      healthUp = 5f;
      icon = Instantiate(EquipmentList.main.items[index], iconPos, Quaternion.identity) as GameObject;
      text = Instantiate(EquipmentList.main.itemText[index], textPos, Quaternion.identity) as GameObject;
      break;
      //mana
    case 1:
      manaUp = 4f;
      icon = Instantiate(EquipmentList.main.items[index], iconPos, Quaternion.identity) as GameObject;
      text = Instantiate(EquipmentList.main.itemText[index], textPos, Quaternion.identity) as GameObject;    
      break;
      //damge
    case 2:
      damgeUp = 2f;
      icon = Instantiate(EquipmentList.main.items[index], iconPos, Quaternion.identity) as GameObject;
      text = Instantiate(EquipmentList.main.itemText[index], textPos, Quaternion.identity) as GameObject;
      break;
      //fireball
    case 3:
      // The fire ball indexes its arrays with level minus 1 and stops showing at level 4, so
      // levels 1 to 3 use entries 0 to 2; the fire arc below indexes with the level itself.
      if(Information.main.FireBallLevel < 4) {
        icon = Instantiate(EquipmentList.main.fireBall[Information.main.FireBallLevel-1], iconPos, Quaternion.identity) as GameObject;
        text = Instantiate(EquipmentList.main.fireBallText[Information.main.FireBallLevel-1], textPos, Quaternion.identity) as GameObject;
      }
      break;
      //firearc
    case 4:
      if(Information.main.FireArcLevel < 4) {
        icon = Instantiate(EquipmentList.main.fireArc[Information.main.FireArcLevel], iconPos, Quaternion.identity) as GameObject;
        text = Instantiate(EquipmentList.main.fireArcText[Information.main.FireArcLevel], textPos, Quaternion.identity) as GameObject;
      }
      break;
      //flame
    case 5:
      // Flame, ground impact and dragon stop showing at level 3, so entries 0 to 2 are used.
      if(Information.main.FlameLevel < 3) {
        icon = Instantiate(EquipmentList.main.flame[Information.main.FlameLevel], iconPos, Quaternion.identity) as GameObject;
        text = Instantiate(EquipmentList.main.flameText[Information.main.FlameLevel], textPos, Quaternion.identity) as GameObject;
      }
      break;
      //groundimpact
    case 6:
      if(Information.main.GroundImpactLevel < 3) {
        icon = Instantiate(EquipmentList.main.groundImpact[Information.main.GroundImpactLevel], iconPos, Quaternion.identity) as GameObject;
        text = Instantiate(EquipmentList.main.groundImpactText[Information.main.GroundImpactLevel], textPos, Quaternion.identity) as GameObject;
      }
      break;
      //dragon
    case 7:
      if(Information.main.DragonLevel < 3) {
        icon = Instantiate(EquipmentList.main.dragon[Information.main.DragonLevel], iconPos, Quaternion.identity) as GameObject;
        text = Instantiate(EquipmentList.main.dragonText[Information.main.DragonLevel], textPos, Quaternion.identity) as GameObject;
      }
      break;
    }

    // A capped skill has no icon, so no cost text is made; EquipmentFrame then also skips its
    // border.
    if(ReferenceEquals(icon, null)) {
      return;
    }

    InstanceEquipmentCost();
    // Item costs are shown in green, unlike the yellow of light equipment.
    textCost.GetComponent<TextMesh>().color = Color.green;
  }

  internal override void InstanceEquipment(Vector3 iconPos) {
  }

  /// <summary>
  /// Uses the same slot and level indexing as InstanceEquipment; at a capped level cost keeps its
  /// previous value.
  /// </summary>
  internal override void SetEquipmentCost() {
    switch(index) {
    case 0:
    case 1:
    case 2:
      cost = EquipmentList.main.itemCost[index];
      break;
    case 3:
      if(Information.main.FireBallLevel < 4) {
        cost = EquipmentList.main.fireBallCost[Information.main.FireBallLevel-1];
      }
      break;
    case 4:
      if(Information.main.FireArcLevel < 4) {
        cost = EquipmentList.main.fireArcCost[Information.main.FireArcLevel];
      }
      break;
    case 5:
      if(Information.main.FlameLevel < 3) {
        cost = EquipmentList.main.flameCost[Information.main.FlameLevel];
      }
      break;
    case 6:
      if(Information.main.GroundImpactLevel < 3) {
        cost = EquipmentList.main.groundImpactCost[Information.main.GroundImpactLevel];
      }
      break;
    case 7:
      if(Information.main.DragonLevel < 3) {
        cost = EquipmentList.main.dragonCost[Information.main.DragonLevel];
      }
      break;
    }
  }

  /// <summary>
  /// The type argument is not read here; the slot index alone picks the effect.
  /// </summary>
  internal override void BuyItem(int type) {
    switch(index) {
      //health
    case 0:
      SoundManager.main.PlaySound(StoreSoundList.main.healthUp);
      // Stat boosts add to the base maximum, then refresh the panel text and Information's own
      // state.
      Information.main.MaxHealth += healthUp;
      HealthFrame.RefreshHealthText();
      Information.main.RefreshMaxHealth();
      break;
      //mana
    case 1:
      SoundManager.main.PlaySound(StoreSoundList.main.manaUp);
      Information.main.MaxMana += manaUp;
      ManaFrame.RefreshManaText();
      Information.main.RefreshMaxMana();
      break;      
      //damge
    case 2:
      Information.main.Damge += damgeUp;
      Information.main.RefreshDamge();
      break;
      //fireball
    case 3:
      if(Information.main.FireBallLevel < 4) {
        // The old objects are held in locals so they can be destroyed after the fields point at
        // their replacements.
        GameObject oldIcon = icon;
        GameObject oldText = text;
        GameObject oldTextCost = textCost;
        GameObject oldBorder = border;
        // Below level 3 the level rises and the next level's icon and text replace the old ones at
        // the same positions: level 1 becomes 2 and shows fireBall[1]. Buying at level 3 raises it
        // to 4, clears all four fields and destroys border and cost text, leaving the slot empty
        // so later calls fail the level check.
        if(Information.main.FireBallLevel < 3) {
          Information.main.FireBallLevel ++;
          icon = Instantiate(EquipmentList.main.fireBall[Information.main.FireBallLevel-1], oldIcon.transform.position, Quaternion.identity) as GameObject; 
          text = Instantiate(EquipmentList.main.fireBallText[Information.main.FireBallLevel-1], oldText.transform.position, Quaternion.identity) as GameObject;
          SetIconSize();
          SetTextSize();
          SetEquipmentCost();
          // The cost text object is kept and only its string is rewritten with the new level's
          // cost.
          textCost.GetComponent<TextMesh>().text = "Cost: " + cost.ToString();
        } else {
          Information.main.FireBallLevel ++;
          icon = null;
          text = null;
          textCost = null;
          border = null;

          // The fields are nulled before Destroy, so ReferenceEquals checks elsewhere see the slot
          // as empty.
          Destroy(oldBorder);
          Destroy(oldTextCost);
        }
          // The old icon and text are destroyed in both branches; on an upgrade the border and
          // cost text are reused.
          Destroy(oldIcon);
          Destroy(oldText);     
          Information.main.RefreshFireBallLevel();
      }     
      break;
      //firearc
    case 4:
      if(Information.main.FireArcLevel < 4) {
        GameObject oldIcon = icon;
        GameObject oldText = text;
        GameObject oldTextCost = textCost;
        GameObject oldBorder = border;
        // Fire arc upgrades while below level 3 and is removed when buying from 3 to 4; its arrays
        // are indexed by the level with no minus 1.
        if(Information.main.FireArcLevel < 3) {
          Information.main.FireArcLevel ++;
          icon = Instantiate(EquipmentList.main.fireArc[Information.main.FireArcLevel], oldIcon.transform.position, Quaternion.identity) as GameObject;
          text = Instantiate(EquipmentList.main.fireArcText[Information.main.FireArcLevel], oldText.transform.position, Quaternion.identity ) as GameObject;
          SetIconSize();
          SetTextSize();
          SetEquipmentCost();
          textCost.GetComponent<TextMesh>().text = "Cost: " + cost.ToString();
        } else {
          Information.main.FireArcLevel ++;
          icon = null;
          text = null;
          textCost = null;
          border = null;

          Destroy(oldBorder);
          Destroy(oldTextCost);         
        }
          Destroy(oldIcon);
          Destroy(oldText);       
          Information.main.RefreshFireArcLevel();
      }     
      break;
      //flame
    case 5:
      if(Information.main.FlameLevel < 3) {
        GameObject oldIcon = icon;
        GameObject oldText = text;
        GameObject oldTextCost = textCost;
        GameObject oldBorder = border;
        // Flame upgrades from 0 to 1 and 1 to 2, and is removed when buying from 2 to 3.
        if(Information.main.FlameLevel < 2) {
          Information.main.FlameLevel ++;
          icon = Instantiate(EquipmentList.main.flame[Information.main.FlameLevel], oldIcon.transform.position, Quaternion.identity) as GameObject;
          text = Instantiate(EquipmentList.main.flameText[Information.main.FlameLevel], oldText.transform.position, Quaternion.identity ) as GameObject;
          SetIconSize();
          SetTextSize();
          SetEquipmentCost();
          textCost.GetComponent<TextMesh>().text = "Cost: " + cost.ToString();
        } else {
          Information.main.FlameLevel ++;
          icon = null;
          text = null;
          textCost = null;
          border = null;

          
          Destroy(oldBorder);
          Destroy(oldTextCost);
        }
          Destroy(oldIcon);
          Destroy(oldText);
          Information.main.RefreshFlameLevel();
      }     
      break;
      //groundimpact
    case 6:
      if(Information.main.GroundImpactLevel < 3) {
        GameObject oldIcon = icon;
        GameObject oldText = text;
        GameObject oldTextCost = textCost;
        GameObject oldBorder = border;
        // Ground impact follows the flame pattern: 0 to 1 and 1 to 2 upgrade, 2 to 3 removes.
        if(Information.main.GroundImpactLevel < 2) {
          Information.main.GroundImpactLevel ++;
          icon = Instantiate(EquipmentList.main.groundImpact[Information.main.GroundImpactLevel], oldIcon.transform.position, Quaternion.identity) as GameObject;
          text = Instantiate(EquipmentList.main.groundImpactText[Information.main.GroundImpactLevel], oldText.transform.position, Quaternion.identity ) as GameObject;
          SetIconSize();
          SetTextSize();
          SetEquipmentCost();
          textCost.GetComponent<TextMesh>().text = "Cost: " + cost.ToString();
        } else {
          Information.main.GroundImpactLevel ++;
          icon = null;
          text = null;
          textCost = null;
          border = null;

          
          Destroy(oldBorder);
          Destroy(oldTextCost);
        }
          Destroy(oldIcon);
          Destroy(oldText);         
          Information.main.RefreshGroundImpactLevel();
      }      
      break;
      //dragon
    case 7:
      if(Information.main.DragonLevel < 3) {
        GameObject oldIcon = icon;
        GameObject oldText = text;
        GameObject oldTextCost = textCost;
        GameObject oldBorder = border;
        // Dragon follows the same pattern, with the removal on the purchase from level 2 to 3.
        if(Information.main.DragonLevel < 2) {
          Information.main.DragonLevel ++;
          icon = Instantiate(EquipmentList.main.dragon[Information.main.DragonLevel], oldIcon.transform.position, Quaternion.identity) as GameObject;
          text = Instantiate(EquipmentList.main.dragonText[Information.main.DragonLevel], oldText.transform.position, Quaternion.identity ) as GameObject;
          SetIconSize();
          SetTextSize();
          SetEquipmentCost();
          textCost.GetComponent<TextMesh>().text = "Cost: " + cost.ToString();
        } else {
          Information.main.DragonLevel ++;
          icon = null;
          text = null;
          textCost = null;
          border = null;

          
          Destroy(oldBorder);
          Destroy(oldTextCost);
        }
          Destroy(oldIcon);
          Destroy(oldText);      
          Information.main.RefreshDragonLevel();
      }      
      break;
    }
  }
}
