/*
 * Checks game rules on stage 2 of world 0: enemy way-finding around blocked tiles, skill refusal
 * for lack of mana or during cooldown, and poison stopping health regeneration. Probe subclasses
 * the enemy control so a test can edit its tile grid and read the path it finds. Casts are counted
 * from the sound lines in the logged output.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>An enemy whose way-finding can be asked for its path.</summary>
    class Probe : AIControl
    {
        /// <summary>
        /// The transform is assigned before Init, and the block edits the grid after Init but
        /// before FindWay, so the search sees the blocked tiles.
        /// </summary>
        internal List<Vector2> Plan(System.Action<Tile[,]> block)
        {
            tf = transform;
            Init();
            block(mapTile);
            playerTransform = PlayerControl.main.PlayerTransform;
            FindWay();
            return shortest;
        }

        internal Tile[,] Tiles { get { return mapTile; } }
    }

    /// <summary>
    /// Only lines that equal the fireball sound after trimming are counted, so each cast adds
    /// exactly one.
    /// </summary>
    static int Casts() { return Play.Output.Split('\n').Count(l => l.Trim() == "sound fireBall"); }

    [Fact]
    public void TheWayGoesRoundItemsToThePlayersTile()
    {
        Play.Stage(2);
        GameObject go = new GameObject("Probe");
        go.transform.position = MapManager.main.MapTile[8, 14].Position;
        Probe probe = go.AddComponent<Probe>();
        // A column of items at column 6, rows 8 to 16, stands between the probe on tile [8,14] and
        // the goal tile [4,14].
        List<Vector2> path = probe.Plan(tiles => { for (int row = 8; row <= 16; row++) tiles[6, row].HasItem = true; });

        // The path is stored goal first, so the last entry is the first step away from the probe.
        Assert.Equal(MapManager.main.MapTile[4, 14].Position, path[0]);
        Vector2 from = go.transform.position;
        // Walking from the probe back toward the goal, each step must be exactly one tile long, to
        // three decimal places.
        for (int i = path.Count - 1; i >= 0; i--)
        {
            Assert.Equal(MapManager.main.TileSize, Vector2.Distance(from, path[i]), 3);
            from = path[i];
        }
        foreach (Tile tile in probe.Tiles)
            Assert.False(tile.HasItem && path.Contains(tile.Position));
        // At least one point must be level with, or beyond, an end of the blocked column in y, so
        // the way goes round the wall and not through it.
        Assert.Contains(path, p => p.y > MapManager.main.MapTile[6, 8].Position.y - 0.1f || p.y < MapManager.main.MapTile[6, 16].Position.y + 0.1f);

        // walled in, there is no way, and the search ends
        var walledIn = System.Threading.Tasks.Task.Run(() => probe.Plan(tiles =>
            tiles[7, 14].HasItem = tiles[9, 14].HasItem = tiles[8, 13].HasItem = tiles[8, 15].HasItem = true));
        // The five-second limit turns a search that never ends into a failed test instead of a
        // hung run.
        Assert.True(walledIn.Wait(5000));
        Assert.Empty(walledIn.Result);
    }

    [Fact]
    public void ASkillIsRefusedWithoutManaOrWhileItCoolsDown()
    {
        Play.Stage(2);
        Play.Run("wait 0.5");
        PlayerControl.main.Mana = 0;
        // With no mana the tap casts nothing, and skill 0 still reports it can be used, so a
        // refused cast does not start the cooldown.
        Play.Run("tap -2.5 -4.5", "wait 0.5");
        Assert.Equal(0, Casts());
        Assert.True(SkillManager.main.SkillList[0].CanUse);

        PlayerControl.main.Mana = PlayerControl.main.MaxMana;
        // The second tap comes 0.3 s after the first, with full mana, and is refused. A tap at 1.6
        // s works, so the cooldown lasts longer than 0.3 s but ends within 1.6 s.
        Play.Run("tap -2.5 -4.5", "wait 0.3", "tap -2.5 -3.5", "wait 0.3");
        Assert.Equal(1, Casts());
        Play.Run("wait 1", "tap -2.5 -3.5", "wait 0.3");
        Assert.Equal(2, Casts());
    }

    [Fact]
    public void APoisonedPlayerDoesNotRegenerate()
    {
        Play.Stage(2);
        PlayerControl.main.Health = 50;
        Play.Run("wait 1");
        // Without poison, health rises above 50 within one second.
        Assert.True(PlayerControl.main.Health > 50);

        PlayerControl.main.Health = 50;
        PlayerControl.main.Poisoning(3);
        Play.Run("wait 2.5");
        // After poisoning for 3, health falls by 3 × MaxHealth / 25 and gains nothing back; for
        // example, with a MaxHealth of 100 it drops from 50 to 38, checked to one decimal place.
        Assert.Equal(50 - 3 * PlayerControl.main.MaxHealth / 25, PlayerControl.main.Health, 1);
        Assert.True(PlayerControl.main.Poison.activeSelf);
    }
}
