/*
 * Plays whole stages and checks the running game: map loading, movement, picking and casting
 * skills, coin rewards, spawning, shot effects, the boss, the guide, saving on win and loss,
 * pausing and the HUD. Each test loads a stage with Play.Stage, optionally with named saved values
 * such as ("FireBallLevel", 3), drives it with host commands such as tap, hold, key and wait, then
 * reads objects, texts and printed output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Matches only active objects named as Instantiate names a copy, name plus "(Clone)"; an
    /// object made with new GameObject(name) is never counted.
    /// </summary>
    static int Count(string name) { return Engine.Objects.Count(o => o.activeInHierarchy && o.name == name + "(Clone)"); }

    static PlayerControl Player { get { return PlayerControl.main; } }

    /// <summary>An enemy of the stage's own list, made beside the player.</summary>
    static AIControl Enemy(int index, float dx, float dy)
    {
        GameObject prefab = EnemyInstance.main.enemies[index];
        Vector3 at = Player.PlayerTransform.position + new Vector3(dx, dy, 0);
        AIControl enemy = ((GameObject)Object.Instantiate(prefab, at, Quaternion.identity)).GetComponent<AIControl>();
        // Runs 0.1 s of frames so the new enemy is in play before the caller changes it.
        Play.Run("wait 0.1");
        return enemy;
    }

    [Fact]
    public void TheStageLoadsFromItsMapFile()
    {
        Play.Stage(2);
        Assert.Equal(3, Count("Tree1"));
        Assert.Equal(3, Count("Tree2"));
        Assert.Equal(1, Count("Treasure"));
        Assert.Equal(1, Count("Rock"));
        Assert.Equal(1, Count("Border"));
        Assert.Equal(new Vector3(-5.5f, -4.5f, 0), Player.PlayerTransform.position);
        Tile[,] tiles = MapManager.main.MapTile;
        Assert.True(tiles[0, 0].HasItem && tiles[5, 3].HasItem && tiles[8, 5].HasItem);
        Assert.False(tiles[0, 4].HasItem || tiles[4, 14].HasItem);
        Assert.Equal(4, EnemyInstance.main.transform.childCount);
        Assert.Contains("100/100", Play.Texts());
        Assert.Equal(1, Count("FireBallPicLv1"));
        Assert.Equal(0, Count("FireArcPicLv1"));
        // The camera's y follows the player's -4.5, but its x is -1.14 rather than -5.5, so it
        // does not simply sit on the player.
        Vector3 cam = Camera.main.transform.position;
        Assert.Equal(-1.14f, cam.x, 2);
        Assert.Equal(-4.5f, cam.y, 2);
    }

    [Fact]
    public void TheDpadMovesThePlayer()
    {
        Play.Stage(2);
        Play.Run("hold RightArrow 1");
        // From x -5.5, one second of RightArrow must end between -3 and -2, a speed of about 2.5
        // to 3.5 per second.
        Assert.InRange(Player.PlayerTransform.position.x, -3f, -2f);
        Assert.Contains("sound moving", Play.Output);
        Play.Run("hold UpArrow 0.5");
        Assert.InRange(Player.PlayerTransform.position.y, -3.3f, -2.8f);
        // Y stays in the same range after the key is let go, so the player stops when the d-pad is
        // released.
        Play.Run("wait 0.5");
        Assert.InRange(Player.PlayerTransform.position.y, -3.3f, -2.8f);
    }

    [Fact]
    public void ASkillIsPickedInTheSkillBar()
    {
        Play.Stage(2, ("FlameLevel", 1), ("GroundImpactLevel", 2));
        Assert.Equal(SkillType.FireBall, SkillManager.main.typePicking);
        Play.Run("tap GroundImpactPicLv2");
        Assert.Equal(SkillType.GroundImpact, SkillManager.main.typePicking);
        // BorderPick moves to the tapped picture, matched on y to 3 decimal places.
        Assert.Equal(Play.Find("GroundImpactPicLv2").transform.position.y, Play.Find("BorderPick").transform.position.y, 3);
        Play.Run("tap FlamePicLv1");
        Assert.Equal(SkillType.Flame, SkillManager.main.typePicking);
    }

    [Fact]
    public void ACastSpendsManaStartsTheCooldownAndKillsForCoins()
    {
        Play.Stage(2);
        // Enemy 1 stands 3 to the right of the player at (-2.5, -4.5), the point tapped below, and
        // 1 health makes any hit kill it.
        AIControl priest = Enemy(1, 3, 0);
        priest.Health = 1;
        float mana = Player.Mana;
        Play.Run("tap -2.5 -4.5");
        Play.Until(() => !SkillManager.main.SkillList[0].CanUse);
        Assert.Equal(mana - FireBall.manaSpend, Player.Mana, 0);
        Assert.Contains("sound fireBall", Play.Output);
        Play.Run("wait 0.1");
        // Shell has height while the cooldown runs and is back to 0 once CanUse returns.
        Assert.True(Play.Find("Shell").transform.localScale.y > 0);
        Play.Until(() => Play.Texts().Contains("$" + priest.coin));
        // A destroyed Unity object converts to false, so this checks the priest is gone; its coin
        // field can still be read, and coins must be the starting 1000 plus one reward.
        Assert.False(priest);
        Assert.Equal(1000 + priest.coin, Information.main.Coin);
        Play.Until(() => SkillManager.main.SkillList[0].CanUse);
        Assert.Equal(0, Play.Find("Shell").transform.localScale.y, 3);
    }

    [Fact]
    public void AKillByFireBallsHittingTogetherPaysOnce()
    {
        Play.Stage(2, ("FireBallLevel", 3));
        // Level 3 sends balls at 0, 10 and -10 degrees at a priest only 0.5 away, so several can
        // reach it; Skill.HitEnemy pays only on the hit that takes health from above 0 to 0 or
        // below, so the total must stay 1000 plus one reward.
        AIControl priest = Enemy(1, 0.5f, 0);
        priest.Health = 1;
        Play.Run("tap -4.7 -4.5");
        Play.Until(() => !priest);
        Play.Run("wait 0.5");
        Assert.Equal(1000 + priest.coin, Information.main.Coin);
    }

    [Fact]
    public void ASkillLevelBoughtAfterAStageCountsOnTheNext()
    {
        // Stage 2 is loaded with every skill at level 1, then 2, and the static values must follow
        // each load: at level 2 FireArc costs 30 and adds 20, LightningBolt costs 100 and deals 40
        // (10 x 2 x 2).
        foreach (int level in new[] { 1, 2 })
        {
            Play.Stage(2, ("FireBallLevel", level), ("FireArcLevel", level), ("FlameLevel", level), ("GroundImpactLevel", level), ("DragonLevel", level));
            Assert.Equal(10f * level, FireBall.manaSpend);
            Assert.Equal(15f * level, FireArc.manaSpend);
            Assert.Equal(10f * level, FireArc.damge);
            Assert.Equal(20f * level, Flame.manaSpend);
            Assert.Equal(30f * level, GroundImpact.manaSpend);
            Assert.Equal(20f * level, GroundImpact.damge);
            Assert.Equal(50f * level, LightningBolt.manaSpend);
            Assert.Equal(10f * level * level, LightningBolt.damge);
        }
    }

    [Fact]
    public void AFireBallSendsOneMorePerLevelAboveOne()
    {
        Play.Stage(2, ("FireBallLevel", 3));
        Play.Run("tap -2.5 -4.5");
        Play.Until(() => Count("FireBall") == 3);
        Play.Run("wait 0.1");
        FireBall[] balls = Engine.Objects.Select(o => o.GetComponent<FireBall>()).Where(f => f != null).ToArray();
        Assert.Single(balls, f => f.IsParent);
        // The tap is level with the player, so the heading is straight right and angles 0, 10 and
        // -10 give three different y velocities.
        Assert.Equal(3, balls.Select(f => f.GetComponent<Rigidbody2D>().velocity.y).Distinct().Count());
    }

    [Theory]
    [InlineData("FireArcPicLv1", "FireArcLevel", "fireArc")]
    [InlineData("GroundImpactPicLv1", "GroundImpactLevel", "groundImpact")]
    [InlineData("FlamePicLv1", "FlameLevel", "flame")]
    [InlineData("DragonPicLv1", "DragonLevel", "lightning")]
    public void EverySkillWithALevelHits(string picture, string level, string sound)
    {
        Play.Stage(2, (level, 1));
        AIControl priest = Enemy(1, 3, 0);
        float health = priest.Health;
        // The skill's picture is tapped to pick it, then the priest 3 to the right is tapped; the
        // test waits for a kill or lost health.
        Play.Run("tap " + picture, "tap -2.5 -4.5");
        Play.Until(() => !priest || priest.Health < health);
        Assert.Contains("sound " + sound, Play.Output);
    }

    [Fact]
    public void EnemiesSpawnFightAndDropJarsThatHeal()
    {
        Play.Stage(3);
        Play.Until(() => Count("Priest") == 3);
        AIControl skeleton = Enemy(1, 2, 0);
        // Set to 100 so the kill below is expected to drop a jar.
        skeleton.probabilityHasJar = 100;
        Play.Until(() => Play.Find("stun") != null, 5);
        Assert.True(Player.Health < Player.MaxHealth);
        skeleton.Health = 0;
        Play.Run("wait 0.1");
        GameObject jar = Play.Find("HealthJar") ?? Play.Find("ManaJar");
        // Health and mana drop to 10 so the jar's effect shows: picking it up must lift one of
        // them above 30.
        Player.Health = 10;
        Player.Mana = 10;
        Player.PlayerTransform.position = jar.transform.position;
        Play.Run("wait 0.1");
        Assert.False(jar);
        Assert.True(Player.Health > 30 || Player.Mana > 30);
        Assert.Contains("sound jar", Play.Output);
    }

    [Fact]
    public void AStageWithFewerEnemiesThanKindsStillSpawnsThem()
    {
        Play.Stage(2);
        List<GameObject> kinds = EnemyInstance.main.enemies;
        GameObject go = new GameObject("FewEnemies");
        EnemyInstance few = go.AddComponent<EnemyInstance>();
        few.enemies = kinds;
        // A second spawner allowed one enemy in total and at a time, with a single Spawn child,
        // must still make exactly one more Cat within 0.2 s.
        few.numberOfEnemies = 1;
        few.numberOfLimitPerTime = 1;
        few.StartInstancce = true;
        GameObject spawn = new GameObject("Spawn");
        spawn.transform.parent = go.transform;
        int cats = Count("Cat");
        Play.Run("wait 0.2");
        Assert.Equal(cats + 1, Count("Cat"));
    }

    [Fact]
    public void ShotsSlowPoisonAndStunThePlayer()
    {
        Play.Stage(2);
        // Three shots, one per effect, each lasting 1 s and dealing 5, are laid on the player at
        // once.
        foreach (EnemySkill.SequelType sequel in new[] { EnemySkill.SequelType.Slow, EnemySkill.SequelType.Poisoning, EnemySkill.SequelType.Stun })
        {
            GameObject shot = new GameObject("Shot");
            shot.AddComponent<SpriteRenderer>();
            shot.AddComponent<BoxCollider2D>().isTrigger = true;
            shot.transform.position = Player.PlayerTransform.position;
            Storm storm = shot.AddComponent<Storm>();
            storm.sequel = sequel;
            storm.timeSequel = 1;
            storm.timeToDestroy = 5;
            storm.damge = 5;
        }
        float speed = Player.speed;
        Play.Run("wait 0.1");
        Assert.Equal(speed / 2, Player.speed);
        Assert.True(Player.Poison.activeSelf);
        Assert.False(Player.Fire.activeSelf);
        Assert.True(Play.Find("ice") != null && Play.Find("stun") != null);
        float health = Player.Health;
        Play.Run("hold RightArrow 0.5");
        // Stunned, the player must not move: half a second of RightArrow leaves x at -5.5.
        Assert.Equal(-5.5f, Player.PlayerTransform.position.x, 2);
        Assert.True(Player.Health <= health);
        // 1.5 s more passes the 1 s effect time, so speed, Fire and the stun are all back to
        // normal.
        Play.Run("wait 1.5");
        Assert.Equal(speed, Player.speed);
        Assert.True(Player.Fire.activeSelf);
        Assert.Null(Play.Find("stun"));
    }

    [Fact]
    public void TheBossComesOnStageSixAndItsDeathWins()
    {
        Play.Stage(6);
        // After 1.5 s the boss is on stage and has attacked, leaving nine Storm clones; its health
        // set to 0 must turn the stage to Win.
        Play.Run("wait 1.5");
        Assert.Equal(1, Count("Boss"));
        Assert.Contains("sound BossAttack", Play.Output);
        Assert.Equal(9, Count("Storm"));
        Play.Find("Boss").GetComponent<AIControl>().Health = 0;
        Play.Run("wait 0.1");
        Assert.Equal(UIManager.GameStage.Win, UIManager.main.gameStage);
        Assert.Equal(1, Count("WinTable"));
    }

    [Fact]
    public void TheGuideTalksThePlayerThroughThenTheEnemiesStart()
    {
        Play.Stage(1);
        // The guide's lines come in order: "Come here !" within 10 s, the next after moving down,
        // "Good !" after a tap, "Good bye !" 8.5 s later; no Bat comes until 5 s after that.
        Play.Run("wait 10");
        Assert.Contains("Come here !", Play.Texts());
        Assert.Equal(0, Count("Bat"));
        Play.Run("hold DownArrow 0.5", "wait 0.1");
        Assert.Contains("Touch the screen to cast a skill", Play.Texts());
        Play.Run("tap -3 -3");
        Assert.Contains("Good !", Play.Texts());
        Play.Run("wait 8.5");
        Assert.Contains("Good bye !", Play.Texts());
        Play.Run("wait 5");
        Assert.True(Count("Bat") > 0);
    }

    [Fact]
    public void WinningSavesProgressAndCoinsThenGoesToChooseMap()
    {
        Play.Stage(1);
        // Coin 1500 and the won stage 1 must both be saved by the time the win table's Button
        // leads back to chooseMap.
        Information.main.Coin = 1500;
        UIManager.ShowWinTable();
        Play.Run("wait 0.1", "tap Button", "wait 2");
        Assert.Equal("chooseMap", Engine.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("MapHasPass", 0));
        Assert.Equal(1500, PlayerPrefs.GetInt("Coin", 0));
    }

    [Fact]
    public void OnlyAWonStageThatIsTheNextOneRaisesMapHasPass()
    {
        // Winning stage 3 with MapHasPass 0 leaves 0, losing stage 1 leaves 0, and winning stage 6
        // with MapHasPass 5 still leaves 5; EndStage is called directly instead of tapping the
        // table.
        Play.Stage(3);
        UIManager.ShowWinTable();
        EnemyInstance.main.EndStage();
        Assert.Equal(0, PlayerPrefs.GetInt("MapHasPass", 0));

        Play.Stage(1);
        Player.Health = 0;
        Play.Run("wait 0.1");
        Assert.Equal(1, Count("LoseTable"));
        Assert.Contains("sound failure", Play.Output);
        Play.Run("tap Button", "wait 2");
        Assert.Equal("chooseMap", Engine.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("MapHasPass", 0));

        Play.Stage(6, ("MapHasPass", 5));
        UIManager.ShowWinTable();
        EnemyInstance.main.EndStage();
        Assert.Equal(5, PlayerPrefs.GetInt("MapHasPass", 0));
    }

    [Fact]
    public void EscapePausesAndNoGoesOn()
    {
        Play.Stage(2);
        // Escape sets timeScale to 0, which must freeze the cat through a whole second of frames;
        // No then restores 1.
        Play.Run("key escape", "wait 0.1");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(1, Count("QuitTable"));
        Vector3 at = Play.Find("Cat").transform.position;
        Play.Run("wait 1");
        Assert.Equal(at, Play.Find("Cat").transform.position);
        Play.Run("tap No", "wait 0.1");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Count("QuitTable"));
        Play.Run("key escape", "tap Yes", "wait 2");
        Assert.Equal("chooseMap", Engine.Scene);
    }

    [Fact]
    public void TheHudShowsBarsEnemiesAndTreesFadeBehind()
    {
        Play.Stage(2);
        Player.Health = 40;
        Play.Run("wait 0.1");
        // With health 40 the bar text starts with 4 and ends in /100, and 0/6 is shown as well.
        Assert.Contains(Play.Texts(), t => t.StartsWith("4") && t.EndsWith("/100"));
        Assert.Contains("0/6", Play.Texts());
        Assert.NotNull(Play.Find("Avatar"));
        // The Tree1 at y -5.5 is used: the player 0.5 above it fades it to alpha 0.4, and 0.5
        // below keeps it at 1.
        Tree tree = Engine.Objects.First(o => o.name == "Tree1(Clone)" && o.transform.position.y == -5.5f).GetComponent<Tree>();
        Player.PlayerTransform.position = tree.transform.position + new Vector3(0, 0.5f, 0);
        Play.Run("wait 0.1");
        Assert.Equal(0.4f, tree.GetComponent<SpriteRenderer>().color.a);
        Player.PlayerTransform.position = tree.transform.position + new Vector3(0, -0.5f, 0);
        Play.Run("wait 0.1");
        Assert.Equal(1f, tree.GetComponent<SpriteRenderer>().color.a);
        Player.PlayerTransform.position = tree.transform.position + new Vector3(0, 0.5f, 0);
        Play.Run("wait 0.1");
        // After fading, moving 5 above puts alpha back to 1, so the fade holds only while the
        // player is close.
        Player.PlayerTransform.position = tree.transform.position + new Vector3(0, 5, 0);
        Play.Run("wait 0.1");
        Assert.Equal(1f, tree.GetComponent<SpriteRenderer>().color.a);
    }
}
