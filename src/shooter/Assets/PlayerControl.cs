/*
 * Runs the player character: touch-driven movement and attack animations, health and mana with
 * regeneration, and timed slow, poison and stun effects. Start caches components and child effect
 * objects, hashes the animator parameter names, builds stats from Information plus owned
 * equipment, then subscribes its handlers to TouchHandle. Attack only sets an attack animation
 * flag. The skill is spawned in InstaceSkill, and DisableAttack clears the flags. Update handles
 * death a single time, regenerates health and mana, and keeps the fire and poison effects drawn
 * above the sprite.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public static PlayerControl main;

    public float speed;
    public GameObject healthJar;
    public GameObject manaJar;

    private float damge;
    private float health;
    private float maxHealth;
    private float mana;
    private float maxMana;
    private float healing;
    private float recruitMana;

    /// <summary>
    /// World position of the latest touch, written from outside this class. Attack aims by it, and
    /// Flame, GroundImpact and DragonGround spawn there.
    /// </summary>
    internal Vector2 posTouch;

    private Transform tf;
    private SpriteRenderer sr;
    private Rigidbody2D rb;
    private Animator anim;

    /// <summary>
    /// Animator parameter hashes filled in Start, so each SetBool call avoids a string lookup.
    /// </summary>
    private int leftAnim;
    private int rightAnim;
    private int upAnim;
    private int downAnim;
    private int attackUpAnim;
    private int attackDownAnim;
    private int attackLeftAnim;
    private int attackRightAnim;
    private bool isAttacking;

    private GameObject fire;
    private GameObject poison;
    private GameObject ice;
    private GameObject stun;

    private Renderer fireRenderer;
    private Renderer poisonRenderer;

    /// <summary>
    /// Each flag stops its effect from stacking: a second call while the effect is active is
    /// ignored, not extended.
    /// </summary>
    private bool isSlowing;
    private bool isPoisoning;
    private bool isStuning;
    private bool isDead;

    internal Transform PlayerTransform
    {
        get { return tf; }
    }


    internal float Damge
    {
        get { return damge; }
    }

    internal float Health
    {
        get { return health; }
        set { health = value; }
    }

    internal float MaxHealth
    {
        get { return maxHealth; }
        set { maxHealth = value; }
    }

    internal float Mana
    {
        get { return mana; }
        set { mana = value; }
    }

    internal float MaxMana
    {
        get { return maxMana; }
        set { maxMana = value; }
    }

    internal GameObject Fire
    {
        get { return fire; }
    }

    internal GameObject Poison
    {
        get { return poison; }
    }

    internal bool IsDead
    {
        get { return isDead; }
    }

    private void Awake()
    {
        main = this;
    }

    private void Start()
    {
        tf = transform;
        sr = GetComponent<SpriteRenderer>();
        rb = rigidbody2D;
        anim = GetComponent<Animator>();

        // A missing child makes .gameObject throw, so these children must exist with exactly these
        // names.
        fire = tf.FindChild("Fire").gameObject;
        poison = tf.FindChild("poison").gameObject;
        ice = tf.FindChild("ice").gameObject;
        stun = tf.FindChild("stun").gameObject;

        fireRenderer = tf.FindChild("Fire").renderer;
        // The poison renderer sits on a grandchild that is also named poison.
        poisonRenderer = tf.FindChild("poison").FindChild("poison").renderer;

        leftAnim = Animator.StringToHash("left");
        rightAnim = Animator.StringToHash("right");
        upAnim = Animator.StringToHash("up");
        downAnim = Animator.StringToHash("down");
        attackLeftAnim = Animator.StringToHash("attackLeft");
        attackRightAnim = Animator.StringToHash("attackRight");
        attackUpAnim = Animator.StringToHash("attackUp");
        attackDownAnim = Animator.StringToHash("attackDown");

        Tile.SetSize(gameObject, 1f);
        // SetInformation must run before health and mana are filled, because it sets the maxima
        // they copy.
        SetInformation();
        health = maxHealth;
        mana = maxMana;

        // Rates are fractions of the maximum per second: 0.05 at a maxHealth of 100 restores 5
        // health each second.
        healing = 0.05f;
        recruitMana = 0.05f;

        // Subscribing last ensures tf, rb and anim are set before any handler can run.
        TouchHandle.instance.SubscribeEvent(MoveLeft, MoveRight, MoveUp, MoveDown, Attack, DisableAnimation);
    }

    private void Update()
    {
        // Once dead, Update returns at once, so the lose table is shown a single time.
        if (isDead)
            return;
        if (health <= 0)
        {
            UIManager.ShowLoseTable();
            isDead = true;
        }

        // Health regenerates only while the player is neither poisoned nor stunned, while mana
        // always regenerates.
        if ((!isPoisoning) && (!isStuning))
            health = Mathf.Clamp(health+maxHealth*healing*Time.deltaTime, 0, maxHealth);
        mana = Mathf.Clamp(mana+maxMana*recruitMana*Time.deltaTime, 0, maxMana);
        MapManager.SetSortingOrder(gameObject);
        // After MapManager reorders the player, the fire and poison effects take the next sorting
        // order up so they draw over the sprite.
        fireRenderer.sortingOrder = sr.sortingOrder + 1;
        poisonRenderer.sortingOrder = fireRenderer.sortingOrder;
    }

    private void SetInformation()
    {
        damge = Information.main.Damge;
        maxHealth = Information.main.MaxHealth;
        maxMana = Information.main.MaxMana;
        // Each equipment slot value picks a set (1 blaze, 2 darkness, 3 light), and any other
        // value adds nothing. The slot index i also picks the item within that set.
        for (int i = 0; i < Information.main.Equipment.Length; i++)
        {
            if (Information.main.Equipment[i] == 1)
            {
                damge += EquipmentInformation.blazeEquipment[i].DamgeUp;
                maxHealth += EquipmentInformation.blazeEquipment[i].HealthUp;
                maxMana += EquipmentInformation.blazeEquipment[i].ManaUp;
                // Speed and animation bonuses compound: two items of 0.1 on a speed of 5 give 5 *
                // 1.1 * 1.1 = 6.05. Damage, health and mana bonuses add flatly.
                speed += speed * EquipmentInformation.blazeEquipment[i].SpeedUp;
                anim.speed += anim.speed * EquipmentInformation.blazeEquipment[i].AttackSpeedUp;
            }
            else if (Information.main.Equipment[i] == 2)
            {
                damge += EquipmentInformation.darknessEquipment[i].DamgeUp;
                maxHealth += EquipmentInformation.darknessEquipment[i].HealthUp;
                maxMana += EquipmentInformation.darknessEquipment[i].ManaUp;
                speed += speed * EquipmentInformation.darknessEquipment[i].SpeedUp;
                anim.speed += anim.speed * EquipmentInformation.darknessEquipment[i].AttackSpeedUp;
            }
            else if (Information.main.Equipment[i] == 3)
            {
                damge += EquipmentInformation.lightEquipment[i].DamgeUp;
                maxHealth += EquipmentInformation.lightEquipment[i].HealthUp;
                maxMana += EquipmentInformation.lightEquipment[i].ManaUp;
                speed += speed * EquipmentInformation.lightEquipment[i].SpeedUp;
                anim.speed += anim.speed * EquipmentInformation.lightEquipment[i].AttackSpeedUp;
            }
        }
    }

    private void MoveUp()
    {
        if (isStuning || isDead)
            return;
        // The sprite faces right, and a negative x scale mirrors it, so up, down and right restore
        // a positive scale and left makes it negative.
        if (tf.localScale.x < 0)
            tf.localScale = new Vector3(tf.localScale.x * -1, tf.localScale.y, 1);
        anim.SetBool(downAnim, false);
        anim.SetBool(leftAnim, false);
        anim.SetBool(rightAnim, false);
        anim.SetBool(upAnim, true);
        // Velocity is replaced, not added to, so the latest move command wins until
        // DisableAnimation sets it to zero.
        rb.velocity = Vector2.up * speed;
    }

    private void MoveDown()
    {
        if (isStuning || isDead)
            return;
        if (tf.localScale.x < 0)
            tf.localScale = new Vector3(tf.localScale.x * -1, tf.localScale.y, 1);
        anim.SetBool(upAnim, false);
        anim.SetBool(leftAnim, false);
        anim.SetBool(rightAnim, false);
        anim.SetBool(downAnim, true);
        rb.velocity = -Vector2.up * speed;
    }

    private void MoveLeft()
    {
        if (isStuning || isDead)
            return;
        if (tf.localScale.x > 0)
            tf.localScale = new Vector3(tf.localScale.x * -1, tf.localScale.y, 1);
        anim.SetBool(upAnim, false);
        anim.SetBool(downAnim, false);
        anim.SetBool(rightAnim, false);
        anim.SetBool(leftAnim, true);
        rb.velocity = -Vector2.right * speed;
    }

    private void MoveRight()
    {
        if (isStuning || isDead)
            return;
        if (tf.localScale.x < 0)
            tf.localScale = new Vector3(tf.localScale.x * -1, tf.localScale.y, 1);
        anim.SetBool(upAnim, false);
        anim.SetBool(downAnim, false);
        anim.SetBool(leftAnim, false);
        anim.SetBool(rightAnim, true);
        rb.velocity = Vector2.right * speed;
    }

    private void DisableAnimation()
    {
        anim.SetBool(leftAnim, false);
        anim.SetBool(rightAnim, false);
        anim.SetBool(upAnim, false);
        anim.SetBool(downAnim, false);
        rb.velocity = Vector2.zero;
        // During an attack the mirrored scale set by Flip is kept, so the attack is not turned
        // back mid-animation.
        if (tf.localScale.x < 0 && !isAttacking)
            tf.localScale = new Vector3(tf.localScale.x * -1, tf.localScale.y, 1);
    }

    private void Attack()
    {
        // Checks run in order: the selected skill must be usable, then mana must cover its cost,
        // then the player must be neither stunned nor dead. Any failure leaves the animations
        // untouched.
        if (!CanAttack())
            return;
        if (!EnoughMana())
            return;
        if (isStuning || isDead)
            return;
        // Splits by whether the touch is above or below the player, then left or right, then by
        // which axis the direction is nearer. A touch offset of (1,3) is 71.6° from right and
        // 18.4° from up, so attackUp is set. Equal angles pick the side animation.
        Vector2 dirTouch = posTouch - (Vector2)tf.position;
        if (posTouch.y > tf.position.y)
        {
            if (posTouch.x > tf.position.x)
            {
                if (Vector2.Angle(dirTouch, new Vector2(1,0)) > Vector2.Angle(dirTouch, new Vector2(0,1)))
                    anim.SetBool(attackUpAnim, true);
                else 
                    anim.SetBool(attackRightAnim, true);
            }
            else 
            {
                if (Vector2.Angle(dirTouch, new Vector2(-1,0)) > Vector2.Angle(dirTouch, new Vector2(0, 1)))
                    anim.SetBool(attackUpAnim, true);
                else
                    anim.SetBool(attackLeftAnim, true);
            }
        }
        else if (posTouch.x > tf.position.x)
        {
            if (Vector2.Angle(dirTouch, new Vector2(1, 0)) > Vector2.Angle(dirTouch, new Vector2(0, -1)))
                anim.SetBool(attackDownAnim, true);
            else
                anim.SetBool(attackRightAnim, true);
        }
        else
        {
            if (Vector2.Angle(dirTouch,new Vector2(-1,0)) > Vector2.Angle(dirTouch,new Vector2(0,-1)))
                anim.SetBool(attackDownAnim, true);
            else
                anim.SetBool(attackLeftAnim, true);
        }
    }

    private bool CanAttack()
    {
        if (!SkillManager.main.SkillList[(int)SkillManager.main.typePicking].CanUse)
            return false;
        return true;
    }

    private bool EnoughMana()
    {
        // Each case compares mana with that skill's static cost. DragonGround uses
        // LightningBolt.manaSpend, which is the same cost InstaceSkill deducts. Skills not listed
        // here return false.
        switch (SkillManager.main.typePicking)
        {
            case SkillType.FireBall:
                if (mana >= FireBall.manaSpend)
                    return true;
                break;
            case SkillType.FireArc:
                if (mana >= FireArc.manaSpend)
                    return true;
                break;
            case SkillType.Flame:
                if (mana >= Flame.manaSpend)
                    return true;
                break;
            case SkillType.GroundImpact:
                if (mana >= GroundImpact.manaSpend)
                    return true;
                break;
            case SkillType.DragonGround:
                if (mana >= LightningBolt.manaSpend)
                    return true;
                break;
        }
        return false;
    }

    private void DisableAttack()
    {
        // isAttacking is cleared before DisableAnimation runs, so its scale reset applies and the
        // sprite faces right again.
        isAttacking = false;

        DisableAnimation();

        anim.SetBool(attackUpAnim, false);
        anim.SetBool(attackDownAnim, false);
        anim.SetBool(attackLeftAnim, false);
        anim.SetBool(attackRightAnim, false);
    }
   
    private void InstaceSkill()
    {
        // The skill is marked used before spawning. For Flame on a tile that already holds an
        // item, CanUse is set back and no mana is taken.
        SkillManager.main.SkillList[(int)SkillManager.main.typePicking].CanUse = false;

        switch (SkillManager.main.typePicking)
        {
            case SkillType.FireBall:
                FireBallAttack();
                DecreseMana(FireBall.manaSpend);
                break;
            case SkillType.FireArc:
                FireArcAttack();
                DecreseMana(FireArc.manaSpend);
                break;
            case SkillType.Flame:
                if (!Tile.OnTile(posTouch).HasItem)
                {
                    FlameAttack();
                    DecreseMana(Flame.manaSpend);
                }
                else
                    SkillManager.main.SkillList[(int)SkillManager.main.typePicking].CanUse = true;
                break;
            case SkillType.GroundImpact:
                GroundImpactAttack();
                DecreseMana(GroundImpact.manaSpend);
                break;
            case SkillType.DragonGround:
                DragonGroundAttack();
                DecreseMana(LightningBolt.manaSpend);
                break;
        }
        // The cast effect spawns at the player at z -9 in every case, including a refused Flame,
        // and all its renderers draw just above the player.
        GameObject bit = Instantiate(ListSkill.main.bitBase, new Vector3(tf.position.x, tf.position.y, -9), 
            ListSkill.main.bitBase.transform.rotation) as GameObject;
                Renderer[] renderers = bit.transform.GetChild(0).GetComponentsInChildren<Renderer>();
                foreach(Renderer r in renderers)
                    r.sortingOrder = sr.sortingOrder + 1;
    }

    private void FireBallAttack()
    {
        SoundManager.main.PlaySound(SoundList.main.fireBall);
        GameObject fb = Instantiate(ListSkill.main.fireBall, new Vector3(tf.position.x, tf.position.y, -2),
            ListSkill.main.fireBall.transform.rotation) as GameObject;
        fb.GetComponent<FireBall>().IsParent = true;
    }

    private void FireArcAttack()
    {
        SoundManager.main.PlaySound(SoundList.main.fireArc, 0.8f);
        Instantiate(ListSkill.main.fireArcLv1, new Vector3(tf.position.x, tf.position.y, -2),
            ListSkill.main.fireArcLv1.transform.rotation);
    }

    private void FlameAttack()
    {
        SoundManager.main.PlaySound(SoundList.main.flame);
        Instantiate(ListSkill.main.flame, new Vector3(posTouch.x, posTouch.y, -2), 
            ListSkill.main.flame.transform.rotation);

    }

    private void GroundImpactAttack()
    {
        SoundManager.main.PlaySound(SoundList.main.groundImpact);
        Instantiate(ListSkill.main.groundImpact_Lv1, new Vector3(posTouch.x, posTouch.y, -2),
            ListSkill.main.groundImpact_Lv1.transform.rotation);
    }

    private void DragonGroundAttack()
    {
        SoundManager.main.PlaySound(SoundList.main.lightning);
        Instantiate(ListSkill.main.dragonGround, new Vector3(posTouch.x, posTouch.y, -2),
            ListSkill.main.dragonGround.transform.rotation);
    }

    private void EnableAttacking()
    {
        isAttacking = true;
    }

    private void Flip() 
    {
        EnableAttacking();

        // Mirrors the sprite to face left and sets isAttacking, so DisableAnimation keeps that
        // facing until DisableAttack runs.
        if (tf.localScale.x > 0) 
            tf.localScale = new Vector3(tf.localScale.x * -1, tf.localScale.y, 1);
    }

    internal  void Slow(float time)
    {
        if (!isSlowing)
        {
            isSlowing = true;
            StartCoroutine(SlowPlayer(time));
        }
    }

    internal void Poisoning(float time)
    {
        if (!isPoisoning)
        {
            isPoisoning = true;
            // PoisoningHealth runs at once and then every second until PoisonPlayer cancels it, so
            // a time of 3 gives ticks at 0, 1, 2 and possibly 3 seconds.
            InvokeRepeating("PoisoningHealth", 0, 1);
            StartCoroutine(PoisonPlayer(time));
        }
    }

    internal void Stun(float time)
    {
        if (!isStuning)
        {
            isStuning = true;
            StartCoroutine(StunPlayer(time));
        }
    }

    System.Collections.IEnumerator SlowPlayer(float time)
    {
        // The original speeds are saved and restored after time seconds: movement halves and
        // animation runs at a third. Any change to speed made during the slow is overwritten at
        // restore.
        float currentSpeed = speed;
        float currentAnimSpeed = anim.speed;
        speed /= 2f;
        anim.speed /= 3;
        TextList.InstanceSequel("Slow !!!");
        ice.SetActive(true);
        yield return new WaitForSeconds(time);
        speed = currentSpeed;
        anim.speed = currentAnimSpeed;
        isSlowing = false;
        ice.SetActive(false);
    }

    System.Collections.IEnumerator PoisonPlayer(float time)
    {
        poison.SetActive(true);
        // The fire effect is hidden while poisoned and shown again when the poison ends.
        fire.SetActive(false);
        TextList.InstanceSequel("Poisoning !!!");
        yield return new WaitForSeconds(time);
        CancelInvoke("PoisoningHealth");
        poison.SetActive(false);
        fire.SetActive(true);
        isPoisoning = false;
    }

    System.Collections.IEnumerator StunPlayer(float time)
    {
        stun.SetActive(true);
        TextList.InstanceSequel("Stun !!!");
        yield return new WaitForSeconds(time);
        isStuning = false;
        stun.SetActive(false);
    }

    private void PoisoningHealth()
    {
        // Each tick removes 4% of maxHealth, clamped at 0, so a maxHealth of 100 loses 4 per tick
        // while Update holds back regeneration.
        health =  Mathf.Clamp(health - maxHealth  / 25f,0,maxHealth);
        TextList.InstanceEnemyDamage(maxHealth / 25f, tf.position);
    }

    internal void DecreseHealth(float number)
    {
        health = Mathf.Clamp(health - number, 0, maxHealth);
    }

    internal void DecreseMana(float number)
    {
        // Mana is not clamped here. It stays non-negative only when the caller has checked the
        // cost, as Attack does through EnoughMana.
        mana -= number;
    }

    private void PlaySoundWalk()
    {
        // Footstep sound played at volume 0.7 through the shared SoundManager.
        SoundManager.main.PlaySound(SoundList.main.moving,0.7f);
    }
}
