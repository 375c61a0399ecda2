/*
 * Checks that coins, equipment and a skill level saved through Information's Refresh methods are
 * read back by a new Information.
 */
using UnityEngine;
using Xunit;

public class InformationTests
{
    [Fact]
    public void APurchaseIsKeptAcrossAReload()
    {
        Play.Start("chooseMap");
        Information info = new GameObject("Information").AddComponent<Information>();
        info.Coin -= 300;
        info.Equipment[2] = 3;
        info.FireArcLevel++;
        info.RefreshCoin();
        info.RefreshPlayerEquipment(2);
        info.RefreshFireArcLevel();

        Information reloaded = new GameObject("Information").AddComponent<Information>();

        // 700 is a starting 1000 less 300; FireArcLevel goes from 0 to 1 and the untouched
        // FireBallLevel stays 1.
        Assert.Equal(700, reloaded.Coin);
        Assert.Equal(3, reloaded.Equipment[2]);
        Assert.Equal(1, reloaded.FireArcLevel);
        Assert.Equal(1, reloaded.FireBallLevel);
    }
}
