/*
 * Drives the menus from the main menu onward: buttons that load scenes, objects kept across scene
 * loads, level tile unlocking and star display, the star reward and the rune book. Ad ids and
 * saved values are set before Start. Calling Game.Start again within a test reuses the same
 * PlayerPrefs file, so later checks show what was saved.
 */
using System.Linq;
using admob;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartMakesOnePersistentLevelManagerAndUnlocksLevelOne()
    {
        // With a video ad id set before start, a rewarded video is ready once the game has
        // started.
        Scenes.VideoAdId = "video";
        Start();
        Assert.Equal("MainMenu", Scene);
        LevelManager manager = LevelManager.s;
        Assert.NotNull(manager);
        // A first start unlocks Split for level one and leaves Ghost locked.
        Assert.Equal(1, PlayerPrefs.GetInt("Split" + SaveSystem.s.usagesAddon));
        Assert.Equal(0, PlayerPrefs.GetInt("Ghost" + SaveSystem.s.usagesAddon));
        Assert.True(Admob.Instance().isRewardedVideoReady());
        string[] kept = { "AudioManager", "AdManager", "LevelManager(Clone)" };
        // Keeps the exact instances, so later comparisons show that scene loads neither replaced
        // nor duplicated them.
        GameObject[] before = kept.Select(Find).ToArray();

        Do("click Play", "wait 0.2");
        Assert.Equal("LevelSelection", Scene);
        Assert.Equal(before, kept.Select(Find));
        Assert.Same(manager, LevelManager.s);

        // Re-entering the main menu and then a level keeps the same single AudioManager and
        // AdManager.
        Do("click MainMenu", "click Play", "wait 0.2", "click Tile1", "wait 0.1");
        Assert.Equal(before, kept.Select(Find));
        Assert.Equal(1, Count("AudioManager"));
        Assert.Equal(1, Count("AdManager"));
        AdManager.s.ShowVideo();
        // The video adds 5 to the starting 10, giving 15.
        Assert.Equal(15, SaveSystem.s.GetBundles());
    }

    [Fact]
    public void MenuButtonsLoadScenesAndToggleTheirPanels()
    {
        Start();
        Do("click Play");
        // The scene switch is delayed: right after the click the scene is still MainMenu, and 0.1
        // seconds later it is LevelSelection.
        Assert.Equal("MainMenu", Scene);
        Do("wait 0.1");
        Assert.Equal("LevelSelection", Scene);
        Do("click MainMenu");
        Assert.Equal("MainMenu", Scene);
        Do("click Quit");
        Assert.True(Application.quit);

        Do("click Play", "wait 0.2", "click PlayFirst");
        Assert.Equal("Level1", Scene);
        Do("click Pause");
        Assert.NotNull(Find("PauseMenu"));
        // Clicking the invisible background behind the pause menu closes it.
        Do("click InvisibleBG");
        Assert.Null(Find("PauseMenu"));
        Do("click LevelSelection");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void LevelSelectionOpensLevelsAfterStarredOnesAndShowsTheirStars()
    {
        Start(("Star1", 2), ("Star", 2));
        Do("click Play", "wait 0.2");
        // Only tiles 1 and 2 show numbers. Stars on level 1 open tile 2, while tiles 3 to 5 stay
        // locked.
        Assert.Equal(new[] { "1", "2" }, Game.Active().Where(g => g.name == "Number").Select(g => g.GetComponent<Text>().text));
        Assert.Equal(new[] { "Blank", "Blank", "Locked", "Locked", "Locked" }, Sprites("Tile1").Concat(Sprites("Tile2")).Concat(Sprites("Tile3")).Concat(Sprites("Tile4")).Concat(Sprites("Tile5")));
        // The selection screen shows earned stars in white, not the yellow of the star menu.
        Assert.Equal(new[] { Color.white, Color.white, Color.black }, Find("Tile1").transform.GetChild(1).GetComponent<HS_StarDisplay>().stars.Select(s => s.color));
        // Tile 2 has no saved stars, so its star display is hidden.
        Assert.False(Find("Tile2").transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("2", TextOf("TotalStars"));
        // The first visit shows no banner. The second visit shows one, which RemoveBanner clears.
        Assert.Empty(Admob.Instance().banners);

        Do("click MainMenu", "click Play", "wait 0.2");
        Assert.NotEmpty(Admob.Instance().banners);
        Do("click RemoveBanner");
        Assert.Empty(Admob.Instance().banners);
        Do("click Tile2", "wait 0.1");
        Assert.Equal("Level2", Scene);
        Assert.Equal(2, LevelManager.s.CurrentLevelPlaying);
    }

    [Fact]
    public void StarRewardUnlocksAtItsGoalAndGrantsFiveBundlesOnce()
    {
        Start(("Star1", 3), ("Star2", 3));
        Do("click Play", "wait 0.2");
        // 3 + 3 saved stars reach the goal of 6, so the reward is unlocked.
        Assert.Equal("6/6", TextOf("Progress"));
        Assert.Null(Find("Locked"));
        // Claiming adds 5 to the starting 10 and removes the button.
        Do("click StarReward");
        Assert.Equal(15, SaveSystem.s.GetBundles());
        Assert.Null(Find("StarReward"));

        // After a restart with the same saved values, the reward is not offered again and the
        // bundles stay at 15.
        Game.Start();
        Do("click Play", "wait 0.2");
        Assert.Null(Find("StarReward"));
        Assert.Equal(15, SaveSystem.s.GetBundles());
    }

    [Fact]
    public void RuneBookShowsUnlockedUpgradesWithTheirDescriptions()
    {
        Start();
        Assert.NotNull(Find("NewUpgrades"));
        Do("click Play", "wait 0.2");
        // Of the four rune slots, only Split is unlocked at first.
        Assert.Equal(new[] { "Split", "Blank", "Blank", "Blank" }, Sprites("Icon"));
        Do("click RuneSlot(Clone)");
        Assert.Equal(SaveSystem.s.upgrades["Split"].description, TextOf("Description"));
        // The #2 suffix picks the second RuneSlot. A locked slot describes itself as ???.
        Do("click RuneSlot(Clone)#2");
        Assert.Equal("???", TextOf("Description"));
        Do("click Descriptions");
        Assert.Null(Find("Descriptions"));
        Do("click Tab1");
        Assert.Null(Find("Abilities"));
        // The pillar tab shows Default and Wall_Metal as unlocked.
        Assert.Equal(new[] { "Default", "Blank", "Blank", "Blank", "Wall_Metal", "Blank" }, Sprites("Icon"));

        Game.Start();
        // The new-upgrades notice only appears on the start that unlocked them.
        Assert.Null(Find("NewUpgrades"));
    }
}
