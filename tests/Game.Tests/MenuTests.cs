/*
 * Drives the menu and map-choice scenes with scripted taps and waits, then checks which scene each
 * tap leads to, the logged output, and shared static state such as the door flag and the chosen
 * stage. Each test begins with Play.Start, so saved data is cleared first.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayGoesThroughLoadingToChooseMapAndHidesTheBanner()
    {
        Play.Start("menu");
        Play.Run("wait 0.1", "tap Play", "wait 0.5");
        Assert.Equal("loading", UnityEngine.Engine.Scene);
        // Any one of the three loading backgrounds is enough; the `??` chain passes as soon as one
        // of them is found.
        Assert.NotNull(Play.Find("LoadingBackground1") ?? Play.Find("LoadingBackground2") ?? Play.Find("LoadingBackground3"));
        Play.Run("wait 1.5");
        Assert.Equal("chooseMap", UnityEngine.Engine.Scene);
        // Matching the whole block checks that these log lines come in this order, and removing
        // carriage returns keeps the match independent of line endings.
        Assert.Contains("scene menu\nad banner shown\nad banner hidden\nscene loading\nscene chooseMap\n", Play.Output.Replace("\r", ""));
    }

    [Fact]
    public void StoreOpensTheDoors()
    {
        Play.Start("menu");
        // Play.Load sets the door flag to true, so it is cleared here to show that tapping Store
        // is what opens it.
        Door.isOpen = false;
        Play.Run("tap Store", "wait 2");
        Assert.Equal("store", UnityEngine.Engine.Scene);
        Assert.True(Door.isOpen);
    }

    [Fact]
    public void ShareOpensTheStorePageAndQuitQuits()
    {
        Play.Start("menu");
        Play.Run("tap Share", "tap Quit");
        Assert.Contains("url market://search?q=pub:Example Games", Play.Output);
        Assert.Contains("quit", Play.Output);
        // Share and Quit only write to the log, so the scene stays on the menu.
        Assert.Equal("menu", UnityEngine.Engine.Scene);
    }

    [Fact]
    public void AStageOpensOnlyAfterThePreviousOneIsPassed()
    {
        Play.Start("chooseMap");
        // A stage index other than 3 is set first, so the later check for 3 proves the tap wrote
        // it.
        MapInstance.stageIndex = 6;
        Play.Run("tap Stage3", "wait 0.2");
        Assert.Equal("chooseMap", UnityEngine.Engine.Scene);

        // Once MapHasPass is 2, the same tap on Stage3 loads the stage and sets world 0, stage 3.
        StageInformation.main.MapHasPass = 2;
        Play.Run("tap Stage3", "wait 0.2");
        Assert.Equal("loading", UnityEngine.Engine.Scene);
        Assert.Equal(3, MapInstance.stageIndex);
        Assert.Equal(0, MapInstance.worldIndex);
    }

    [Fact]
    public void BackGoesToTheMenu()
    {
        Play.Start("chooseMap");
        Play.Run("tap Back", "wait 2");
        Assert.Equal("menu", UnityEngine.Engine.Scene);
    }
}
