/*
 * Checks game rules at their edges: aim limits of the bow, star reward goals, ad refill amounts by
 * ad type and held bundles, portal end distances, the three platform route modes, upgrade unlocks
 * from saved stars, scoring and saved stars on a weaker run, pillars restored after a shot, and
 * camera pan bounds. Values are seeded through Start or Level and read back through SaveSystem.s,
 * PlayerPrefs or the UI.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void TheBowSnapsAnAimBelowItsArcToTheNearerLimit()
    {
        Level(1);
        // Each drag out of the arc lands on one of its two limits, 75 or 305 degrees, whichever is
        // nearer.
        Do("down -20 -5", "move -10 -5", "up");
        Assert.Equal(75, Find("Pivot").transform.eulerAngles.z, 1);
        Do("down -20 -5", "move -21.5 1", "up");
        Assert.Equal(305, Find("Pivot").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void AStarRewardBelowItsGoalStaysLocked()
    {
        // 3 + 2 saved stars give 5 of 6, so the reward stays locked. Clicking it neither adds
        // bundles, which stay at 10, nor removes it.
        Start(("Star1", 3), ("Star2", 2));
        Do("click Play", "wait 0.2");
        Assert.Equal("5/6", TextOf("Progress"));
        Assert.NotNull(Find("Locked"));
        Do("click StarReward");
        Assert.Equal(10, SaveSystem.s.GetBundles());
        Assert.NotNull(Find("StarReward"));
    }

    [Fact]
    public void AdsGiveFiveForAVideoThreeForAnInterstitialElseTwoOnlyToWhoHoldsAtMostOne()
    {
        Scenes.VideoAdId = "video";
        Level(1, ("Bundles", 0));
        Assert.NotNull(Find("BuyRefillMenu"));
        // A video adds 5 to an empty store, closes the refill menu and shows the pillar bar again.
        Do("click MoreArrows", "click WatchVideo");
        Assert.Equal(5, SaveSystem.s.GetBundles());
        Assert.Null(Find("BuyRefillMenu"));
        Assert.NotNull(Find("PillarBar"));

        Scenes.VideoAdId = "";
        Scenes.InterstitialAdId = "interstitial";
        Level(1, ("Bundles", 0));
        // With only an interstitial id set, the ad gives 3.
        Do("click MoreArrows", "click WatchVideo");
        Assert.Equal(3, SaveSystem.s.GetBundles());
        Assert.Null(Find("BuyRefillMenu"));

        Scenes.InterstitialAdId = "";
        Level(1, ("Bundles", 2));
        // With no ad ids set, a player holding 2 gets nothing. Only a player holding at most one
        // gets the 2.
        AdManager.s.ShowVideo();
        Assert.Equal(2, SaveSystem.s.GetBundles());
    }

    [Fact]
    public void APortalEndStaysBetweenTheMinimumAndMaximumDistanceOfItsPair()
    {
        Level(3);
        // Dragging the portal end to (0, 20) leaves it at (0, 8), and dragging it to (0, -1.5)
        // leaves it at (0, -1): far and near drags are clamped.
        Do("click PillarButton(Clone)", "down 0 -2", "up", "down 0 1", "move 0 20");
        Transform end = Find("PortalOut").transform;
        Near(new Vector2(0, 8), end.position);
        Do("move 0 -1.5", "up");
        Near(new Vector2(0, -1), end.position);
    }

    [Fact]
    public void PlatformsCycleJumpBackOrReverseAtTheEndOfTheirRoute()
    {
        Level(1);
        var routes = new Dictionary<Platform, List<int>>();
        for (int kind = 0; kind < 3; kind++)
        {
            // Builds one platform per route mode. Each route is raised by 5 per kind, so the
            // routes never overlap.
            Platform platform = new GameObject("Platform" + kind).AddComponent<Platform>();
            platform.speed = 50;
            platform.cycledTransit = kind == 0;
            platform.conveyorTransit = kind == 1;
            platform.linearTransit = kind == 2;
            platform.Run(0, new List<Vector3> { new Vector3(0, 20 + 5 * kind), new Vector3(3, 20 + 5 * kind), new Vector3(3, 23 + 5 * kind) });
            routes[platform] = new List<int> { 0 };
        }
        for (int i = 0; i < 40; i++)
        {
            Do("wait 0.02");
            foreach (var (platform, visits) in routes)
            {
                // name[8] is the digit after Platform. Subtracting 5 per kind maps every platform
                // onto the shared route.
                Vector3 p = platform.transform.position - new Vector3(0, platform.name[8] - '0') * 5;
                // Exact equality only matches when a platform sits exactly on a waypoint in a
                // sampled frame.
                int at = new List<Vector3> { new Vector3(0, 20), new Vector3(3, 20), new Vector3(3, 23) }.FindIndex(w => w == p);
                // Records only a change of waypoint, so a platform resting on one waypoint is not
                // counted twice.
                if (at >= 0 && visits.Last() != at) visits.Add(at);
            }
        }
        Assert.Equal(new[] { 0, 1, 2, 0, 1, 2, 0 }, routes.Values.ElementAt(0).Take(7));
        // A conveyor jumps back to its first waypoint and moves on toward the second in the same step.
        Assert.Equal(new[] { 0, 1, 2, 1, 2, 1, 2 }, routes.Values.ElementAt(1).Take(7));
        // A linear route reverses at its end: 2, 1, 0, then forward again.
        Assert.Equal(new[] { 0, 1, 2, 1, 0, 1, 2 }, routes.Values.ElementAt(2).Take(7));
    }

    [Fact]
    public void SavedStarsUnlockTheNextLevelsUpgradesOnly()
    {
        // One star on level 1 unlocks Ghost and Impact but not Redirect, and shows the
        // new-upgrades notice.
        Start(("Star1", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("Ghost" + SaveSystem.s.usagesAddon));
        Assert.Equal(1, PlayerPrefs.GetInt("Impact" + SaveSystem.s.usagesAddon));
        Assert.Equal(0, PlayerPrefs.GetInt("Redirect" + SaveSystem.s.usagesAddon));
        Assert.NotNull(Find("NewUpgrades"));
    }

    [Fact]
    public void NoPillarIsBuiltOnceTheArrowIsOff()
    {
        Level(1);
        AimUp();
        Shoot();
        // Once the arrow is off, the same build steps that place a pillar before the shot place
        // nothing.
        Do("click PillarButton(Clone)", "down 0 -12", "up");
        Assert.Null(Find("Default(Clone)"));
    }

    [Fact]
    public void ARunNeedingMoreArrowsScoresLessAndKeepsTheBetterSavedStars()
    {
        // With Arrows seeded at 0, the same shot scores 1000 instead of 2000. The weaker one-star
        // run keeps the saved 2 stars and the 2000 high score.
        Level(1, ("Arrows", 0), ("Star1", 2), ("Star", 2), ("HighScore1", 2000));
        Shoot();
        Do("wait 1.4", "click CompleteLevel");
        Assert.Equal("1000", TextOf("ScoreValue"));
        Assert.Equal("2000", TextOf("HighScore"));
        Assert.Equal(new[] { Color.yellow, Color.black, Color.black }, Colors("RunStars"));
        Assert.Equal(new[] { Color.yellow, Color.yellow, Color.black }, Colors("HighScoreStars"));
        Assert.Equal(2, PlayerPrefs.GetInt("Star1"));
        Assert.Equal(2, PlayerPrefs.GetInt("Star"));
    }

    [Fact]
    public void APillarMovedAfterTheShotGoesBackWhereItStoodForTheNextBuildPhase()
    {
        Scenes.VideoAdId = "video";
        // A single bundle lets one shot go, after which the refill path restores the build phase.
        Level(1, ("Bundles", 1));
        Do("click PillarButton(Clone)", "down 0 -12", "up");
        AimUp();
        Shoot();
        // After the flight, the pillar is dragged from (0, -12) to (3, -12). The refill then puts
        // it back at (0, -12).
        Do("wait 2.5", "down 0 -12", "move 3 -12", "up");
        Transform pillar = Find("Default(Clone)").transform.GetChild(0);
        Near(new Vector2(3, -12), pillar.position);
        Do("click MoreArrows", "click WatchVideo");
        Near(new Vector2(0, -12), pillar.position);
    }

    [Fact]
    public void APannedCameraIsHeldWithinItsBounds()
    {
        Level(1);
        // A 60-unit pan to the left stops with the camera at x = 20.
        Do("down 0 10", "move -60 10", "up");
        Assert.Equal(20, Camera.main.transform.position.x, 1);
    }
}
