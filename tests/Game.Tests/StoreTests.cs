/*
 * Drives the store scene with taps and checks the four shelves, the pick dialog, buying rules,
 * saved progress, coin formatting and the exit sequence. OpenStore stores a coin amount in cleared
 * saved data before the scene loads. Buy picks each item and confirms the purchase. Visible text
 * and found objects show what the player sees, and reloading with Play.Load, which keeps saved
 * data, checks that purchases were stored.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
    static bool OnScreen(string name)
    {
        // An object counts as on screen when its x lies within half the screen width of x 0, in
        // world units.
        return System.Math.Abs(Play.Find(name).transform.position.x) < Background.main.WorldScreenWidth / 2;
    }

    static void Buy(params string[] names)
    {
        foreach (string name in names) Play.Run("tap " + name, "wait 0.1", "tap Buy");
    }

    static void OpenStore(int coin = 1000)
    {
        // Start clears saved data, the coin amount is written, and Load then reloads the scene so
        // it starts with that value.
        Play.Start("store");
        PlayerPrefs.SetInt("Coin", coin);
        Play.Load("store");
        Play.Run("wait 0.2");
    }

    [Fact]
    public void TheArrowsPageThroughTheFourShelvesAndHideAtTheEnds()
    {
        OpenStore();
        // On the first shelf there is no left arrow. Three taps to the right reach the fourth
        // shelf, where the right arrow is gone.
        Assert.Null(Play.Find("LeftArrow"));
        Assert.NotNull(Play.Find("RightArrow"));
        Play.Run("tap RightArrow", "wait 1", "tap RightArrow", "wait 1", "tap RightArrow", "wait 1");
        Assert.True(OnScreen("BookOfApollo"));
        Assert.NotNull(Play.Find("LeftArrow"));
        Assert.Null(Play.Find("RightArrow"));
        Play.Run("tap LeftArrow", "wait 1");
        Assert.True(OnScreen("LightHat"));
        Assert.False(OnScreen("BookOfApollo"));
        Assert.NotNull(Play.Find("RightArrow"));
    }

    [Fact]
    public void PickingShowsTheIconAndDescriptionAndCancelCloses()
    {
        OpenStore();
        Play.Run("tap BlazeRobe", "wait 0.1");
        Assert.NotNull(FrameManager.main.PickDialog);
        Assert.Contains(EquipmentInformation.blaze[1], Play.Texts());
        Assert.Equal(2, Engine.Objects.Count(o => o.name.StartsWith("BlazeRobe(")));
        Play.Run("tap Cancel", "wait 0.1");
        Assert.Null(FrameManager.main.PickDialog);
        Assert.DoesNotContain(EquipmentInformation.blaze[1], Play.Texts());
    }

    [Fact]
    public void BuyingGearSpendsCoinsFillsTheSlotAndRaisesTheTotals()
    {
        OpenStore();
        Buy("BlazeRobe", "BlazeHat");
        // BlazeHat costs 300, as the refusal test shows by going from 1000 to 700, so BlazeRobe
        // also costs 300 and 1000 − 600 leaves 400.
        Assert.Equal(400, Information.main.Coin);
        Assert.Contains("400", Play.Texts());
        Assert.Contains("130/130", Play.Texts());
        Assert.Contains("120/120", Play.Texts());
        Assert.Equal(new[] { 1, 1, 0, 0, 0, 0, 0, 0 }, Information.main.Equipment);
        Assert.Equal(2, Engine.Objects.Count(o => o.name.StartsWith("BlazeRobe(")));
        Assert.Contains("sound bought", Play.Output);

        // Reloading without clearing saved data shows that the coins, the filled slot and the
        // raised totals were all stored.
        Play.Load("store");
        Play.Run("wait 0.2");
        Assert.Equal(400, Information.main.Coin);
        Assert.Equal(1, Information.main.Equipment[1]);
        Assert.Contains("130/130", Play.Texts());
    }

    [Fact]
    public void BuyingIsRefusedWithoutGoldOrWhenEquipped()
    {
        OpenStore();
        // Two taps to the right reach the shelf with LightHat, which 1000 coins cannot buy; the
        // coins stay the same, and the message is gone 2.5 s later.
        Play.Run("tap RightArrow", "wait 1", "tap RightArrow", "wait 1");
        Buy("LightHat");
        Assert.Contains("Not enough gold !", Play.Texts());
        Assert.Equal(1000, Information.main.Coin);
        Play.Run("wait 2.5");
        Assert.DoesNotContain("Not enough gold !", Play.Texts());

        Play.Run("tap LeftArrow", "wait 1", "tap LeftArrow", "wait 1");
        // The first BlazeHat purchase succeeds, the wait lets its message clear, and the second
        // attempt is refused as already equipped, leaving 700 coins.
        Buy("BlazeHat");
        Play.Run("wait 2.5");
        Buy("BlazeHat");
        Assert.Contains("Equipped !", Play.Texts());
        Assert.Equal(700, Information.main.Coin);
        Assert.Contains("sound cannotBuy", Play.Output);
    }

    [Fact]
    public void ItemsRaiseTheStatsAndSkillLevelsMoveOnUntilTheLast()
    {
        OpenStore(100000);
        Play.Run("tap RightArrow", "wait 1", "tap RightArrow", "wait 1", "tap RightArrow", "wait 1");
        Buy("BookOfApollo", "BookOfAthena", "OrbOfFire");
        Assert.Equal(105, Information.main.MaxHealth);
        Assert.Equal(104, Information.main.MaxMana);
        Assert.Equal(12, Information.main.Damge);
        Assert.Contains("105/105", Play.Texts());

        // Buying a skill level replaces its button with the next level's button, and after level 3
        // no button is left, so 3 is the last level.
        Buy("FlameLv1");
        Assert.Equal(1, Information.main.FlameLevel);
        Assert.Null(Play.Find("FlameLv1"));
        Assert.NotNull(Play.Find("FlameLv2"));
        Assert.Contains("Cost: 1000", Play.Texts());
        Buy("FlameLv2", "FlameLv3");
        Assert.Equal(3, Information.main.FlameLevel);
        Assert.Null(Play.Find("FlameLv3"));
        // The six purchases cost 3900 in total, leaving 96100 coins.
        Assert.Equal(100000 - 100 - 100 - 200 - 500 - 1000 - 2000, Information.main.Coin);

        Play.Load("store");
        // No frames run after the reload, so these values come straight from saved data when the
        // scene loads.
        Assert.Equal(3, Information.main.FlameLevel);
        Assert.Equal(105, Information.main.MaxHealth);
    }

    [Fact]
    public void CoinsAreShownWithThousandsSeparators()
    {
        OpenStore(1234567);
        Assert.Contains("1,234,567", Play.Texts());
    }

    [Fact]
    public void ExitSendsTheArrowClosesTheDoorsAndLoadsTheMenu()
    {
        OpenStore();
        // Timeline after Exit: at 0.5 s the arrow exists and the doors are still open. By 3 s the
        // doors have closed and the exit shield's collider is a trigger. At 4 s the left door sits
        // a quarter screen width left of x 0. By 7 s the menu has loaded.
        Play.Run("wait 1", "tap Exit", "wait 0.5");
        Assert.NotNull(Play.Find("Arrow"));
        // Play.Load set the flag to true, so this shows the doors have not yet started to close.
        Assert.True(Door.isOpen);
        Play.Run("wait 2.5");
        Assert.False(Door.isOpen);
        Assert.True(StoreTouches.main.ExitShield.GetComponent<Collider2D>().isTrigger);
        Play.Run("wait 1");
        Assert.Equal(-Background.main.WorldScreenWidth / 4, Play.Find("LeftDoor").transform.position.x, 2);
        Play.Run("wait 3");
        Assert.Equal("menu", Engine.Scene);
    }
}
