/*
 * Abstract base for a shop item that holds stat bonuses, a cost and its display objects: an icon,
 * a text, a cost label and a border. Subclasses create these objects through InstanceEquipment and
 * set the price in SetEquipmentCost. The size helpers then scale each object and parent it under
 * Scroll.main.ScrollTransform, so the objects move with the scrolling list. SetCostSize reads the
 * text's scale, so it needs the text in place and sized first.
 */
using UnityEngine;

public abstract class Equipment : MonoBehaviour
{
    protected float damgeUp;
    protected float healthUp;
    protected float manaUp;
    protected float attackSpeedUp;
    protected float speedUp;

    protected Transform tf;

    protected GameObject icon;
    protected float iconSize;
    protected Vector3 iconPos;

    protected GameObject text;
    protected Vector3 textPos;

    protected int cost;
    protected GameObject textCost;
    protected Vector3 costPos;

    protected GameObject border;

    protected int index;

    protected EquipmentType type;

    internal abstract void InstanceEquipment();

    internal abstract void InstanceEquipment(Vector3 iconPos);

    internal abstract void SetEquipmentCost();

    internal abstract void BuyItem(int type);

    public EquipmentType Type
    {
        get { return type; }
        set { type = value; }
    }

    internal float IconSize
    {
        get { return iconSize; }
        set { iconSize = value; }
    }

    internal Vector3 IconPos
    {
        get { return iconPos; }
        set { iconPos = value; }
    }

    internal Vector3 TextPos
    {
        get { return textPos; }
        set { textPos = value; }
    }

    internal Vector3 CostPos
    {
        set { costPos = value; }
    }

    internal GameObject Icon
    {
        get { return icon; }
        set { icon = value; }
    }

    internal int Index
    {
        get { return index; }
    }

    internal int Cost
    {
        get { return cost; }
    }

    internal GameObject Border
    {
        set { border = value; }
    }

    internal float DamgeUp
    {
        get { return damgeUp; }
        set { damgeUp = value; }
    }

    internal float HealthUp
    {
        get { return healthUp; }
        set { healthUp = value; }
    }

    internal float ManaUp
    {
        get { return manaUp; }
        set { manaUp = value; }
    }

    internal float SpeedUp
    {
        get { return speedUp; }
        set { speedUp = value; }
    }

    internal float AttackSpeedUp
    {
        get { return attackSpeedUp; }
        set { attackSpeedUp = value; }
    }

    internal void SetIconSize()
    {
        // ReferenceEquals checks for a real null reference and skips Unity's overloaded ==. An
        // icon that was never assigned is simply left unscaled.
        if (ReferenceEquals(icon, null))
            return;
        SpriteRenderer renderer = icon.GetComponent<SpriteRenderer>();
        float objectWidth = renderer.bounds.size.x;
        float objectHeight = renderer.bounds.size.y;
        // Dividing the target size by the current bounds makes the icon iconSize units on each
        // side, whatever its aspect: bounds of 2x4 with iconSize 1 give a scale of 0.5 by 0.25.
        float scaleX = (iconSize / objectWidth);
        float scaleY = (iconSize / objectHeight);
        icon.transform.localScale = new Vector3(scaleX, scaleY, 1);
        icon.transform.parent = Scroll.main.ScrollTransform;
    }

    internal void SetTextSize()
    {
        if (ReferenceEquals(text,null))
            return;
        SpriteRenderer renderer = text.GetComponent<SpriteRenderer>();
        float objectWidth = renderer.bounds.size.x;
        // One uniform scale taken from the width keeps the text's aspect, and the 1.5 factor makes
        // it 1.5 times iconSize wide.
        float scale = (iconSize / objectWidth) * 1.5f;
        text.transform.localScale = new Vector3(scale, scale, 1);
        text.transform.parent = Scroll.main.ScrollTransform;
    }

    internal void SetCostSize()
    {
        if (ReferenceEquals(textCost, null))
            return;
        // Only textCost is checked here, and the text is used unchecked, so the text must exist
        // before this runs.
        Renderer rend = textCost.GetComponent<Renderer>();
        float size = rend.bounds.size.y;
        float textHeight = text.transform.localScale.y * text.GetComponent<SpriteRenderer>().bounds.size.y;
        textCost.transform.localScale = new Vector3(size/textHeight, size/textHeight, 1);
        textCost.transform.parent = Scroll.main.ScrollTransform;
    }

    protected void InstanceEquipmentCost()
    {
        // The label is built from the shared TextMesh prefab at costPos, so CostPos and cost must
        // be set before this call.
        textCost = Instantiate(EquipmentList.main.textMesh, costPos, Quaternion.identity) as GameObject;
        textCost.GetComponent<TextMesh>().text = "Cost: " + cost.ToString();
        textCost.transform.parent = Scroll.main.ScrollTransform;
    }
}
