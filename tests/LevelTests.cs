/*
 * Plays level scenes end to end through the Play helpers: each test starts with its own fresh
 * PlayerPrefs file, drives the game with text commands such as clicks, touches, moves and waits,
 * and then checks active objects, UI text, sprites and saved values. The steps keep the order the
 * game needs: Level(n) enters a level from its tile, runes are placed before Shoot, and time is
 * advanced with wait before checking what a flight caused. Singletons such as GameManager.s,
 * CupidController.s and Goal.s are read directly to check state the UI does not show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Inherits Play, so every test here also fails in Dispose if the engine recorded any error during
/// the run.
/// </summary>
public class LevelTests : Play
{
    [Fact]
    public void CompletingALevelSavesItsStarsAndShowsTheStarMenu()
    {
        Level(1);
        Shoot();
        // Gives the straight shot from Cupid time to reach the goal, so the CompleteLevel button
        // exists when clicked.
        Do("wait 1.4");
        Do("click CompleteLevel");
        Assert.Equal("StarMenu", Scene);
        Assert.Equal("Level 1", TextOf("LevelNumber"));
        // With no saved high score, the first run's score of 2000 also becomes the high score.
        Assert.Equal("2000", TextOf("ScoreValue"));
        Assert.Equal("2000", TextOf("HighScore"));
        // Two yellow stars and one black star mean two of three stars were earned.
        Color[] twoStars = { Color.yellow, Color.yellow, Color.black };
        Assert.Equal(twoStars, Colors("RunStars"));
        Assert.Equal(twoStars, Colors("HighScoreStars"));
        // Both the per-level key Star1 and the total key Star are written, each holding 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Star1"));
        Assert.Equal(2, PlayerPrefs.GetInt("Star"));
        Do("click Continue", "wait 0.1");
        // After Continue, tile 2 shows Blank rather than Locked, because level 1 now has stars.
        Assert.Equal("Blank", Sprites("Tile2").Single());
    }

    [Fact]
    public void ReloadRestartsTheLevelOnceAnArrowIsShot()
    {
        Level(1);
        // Builds a pillar at (0, -12). Reloading before any shot keeps it standing.
        Do("click PillarButton(Clone)", "down 0 -12", "up", "click Reload", "wait 0.1");
        Assert.NotNull(Find("Default(Clone)"));
        Shoot();
        // Once an arrow has been shot, Reload restarts the scene: the built pillar is gone and
        // both pillar buttons are back.
        Do("click Reload", "wait 0.1");
        Assert.Equal("Level1", Scene);
        Assert.Null(Find("Default(Clone)"));
        Assert.Equal(2, Count("PillarButton(Clone)"));
    }

    [Fact]
    public void RunningOutOfBundlesOpensTheRefillMenuAndAnAdRefillsThem()
    {
        // Seeds zero bundles, so the shot is refused: the bow never fires and the refill menu
        // opens instead.
        Level(1, ("Bundles", 0));
        AimUp();
        Shoot();
        Assert.False(GameManager.s.Player._bow.fired);
        Assert.NotNull(Find("BuyRefillMenu"));
        Assert.Null(Find("Shoot"));
        Assert.Equal("0", TextOf("Bundles"));
        Do("click MoreArrows");
        Assert.NotNull(Find("AdWindow"));
        // With no ad ids set, the refill gives 2 bundles to a player holding 0.
        Do("click WatchVideo");
        Assert.Equal("2", TextOf("Bundles"));
        Assert.Null(Find("BuyRefillMenu"));
        Do("click Shoot", "wait 0.1");
        // A fresh shot leaves at about 40 units per second, as in the 28.28 per axis checked at 45
        // degrees, so anything above 30 shows it really fired.
        Assert.True(Flying.Velocity.magnitude > 30);
    }

    [Fact]
    public void LevelStartLoadsAnArrowAndSetsUpTheLevelsRunesAndPillars()
    {
        Level(2);
        Assert.Equal("Level2", Scene);
        Assert.Equal(Find("Bow").transform, Flying.transform.parent);
        Assert.True(Get<LineRenderer>("Bow").positionCount > 0);
        // Level 2 starts with two empty talismans, the runes Ghost and Charge, and the pillar
        // buttons Impact then Default, in that order.
        Assert.Equal(new[] { "Blank", "Blank" }, Sprites("Talisman(Clone)"));
        Assert.Equal(new[] { "Ghost", "Charge" }, Sprites("UnusedRune(Clone)"));
        Assert.Equal(new[] { "Impact", "Default" }, Game.Active().Where(g => g.name == "PillarButton(Clone)").Select(g => g.GetComponent<PillarButton>().ID));
        // The fire panel stays hidden until a rune has been placed.
        Assert.Null(Find("FirePanel"));
        Assert.Single(ObjectiveHeart.objectives);
        Assert.False(CupidController.s.Firing);
    }

    [Fact]
    public void RunesGoIntoTheFirstEmptyTalismanAndComeBackBeforeTheShot()
    {
        Level(1);
        // Level 1 has one unused rune, Split. Clicking it fills the first empty talisman and shows
        // the fire panel.
        Do("click UnusedRune(Clone)");
        Assert.Equal(new[] { "Split" }, Sprites("Talisman(Clone)"));
        Assert.Null(Find("UnusedRune(Clone)"));
        Assert.NotNull(Find("FirePanel"));
        // Clicking the filled talisman returns the rune, brings the count back to 1 and hides the
        // fire panel again.
        Do("click Talisman(Clone)");
        Assert.Equal(new[] { "Blank" }, Sprites("Talisman(Clone)"));
        Assert.Equal("1", TextOf("Count"));
        Assert.Null(Find("FirePanel"));
    }

    [Fact]
    public void APillarButtonBuildsItsPillarAtTheNextTouch()
    {
        Level(1);
        // The touch at (0, 8) builds nothing. Only the later touch at (0, -12) places the pillar.
        Do("click PillarButton(Clone)", "down 0 8", "up");
        Assert.Null(Find("Default(Clone)"));
        Do("down 0 -12", "up");
        Near(new Vector2(0, -12), Find("Default(Clone)").transform.position);
        // The used Default button is removed, leaving only Wall_Metal, and the new pillar becomes
        // the selected object.
        Assert.Equal(new[] { "Wall_Metal" }, Game.Active().Where(g => g.name == "PillarButton(Clone)").Select(g => g.GetComponent<PillarButton>().ID));
        Assert.IsType<DefaultPillarController>(GameManager.s.ObjectSelected);
    }

    [Fact]
    public void APillarIsDraggedByItselfAndTurnedBesideItAndTheLineFollows()
    {
        Level(1);
        Do("click PillarButton(Clone)", "down 0 -12", "move 1 -12", "up");
        // Child 0 is the pillar body whose position and rotation are checked.
        Transform pillar = Find("Default(Clone)").transform.GetChild(0);
        Near(new Vector2(1, -12), pillar.position);
        // The drag keeps the grab offset: the touch (1, -11) is 1 above the pillar at (1, -12), so
        // moving the touch to (0, -4) puts the pillar at (0, -5).
        Do("down 1 -11", "move 0 -4", "up");
        Near(new Vector2(0, -5), pillar.position);
        Assert.True(Get<LineRenderer>("Bow").GetPosition(Get<LineRenderer>("Bow").positionCount - 1).x < -30);
        // A touch at (4, -5), beside the pillar rather than on it, turns the pillar. Moving it to
        // (0, -1), straight above the pillar at (0, -5), gives 90 degrees.
        Do("down 4 -5", "move 0 -1", "up");
        Assert.Equal(90, pillar.eulerAngles.z, 1);
    }

    [Fact]
    public void TappingCupidAimsTheBowAndTheLineFollows()
    {
        Level(1);
        // Touching Cupid at (-20, -5) enters firing mode.
        Do("down -20 -5");
        Assert.True(CupidController.s.Firing);
        // Dragging to (-22, -9), behind Cupid, turns the pivot to 45 degrees and lifts the
        // trajectory's end above y = 20.
        Do("move -22 -9");
        Assert.Equal(45, Find("Pivot").transform.eulerAngles.z, 1);
        LineRenderer line = Get<LineRenderer>("Bow");
        Assert.True(line.GetPosition(line.positionCount - 1).y > 20);
        Do("up");
        Assert.Null(GameManager.s.ObjectSelected);
    }

    [Fact]
    public void ShootingSendsTheArrowOffTheBowAndCountsItDown()
    {
        Level(1);
        AimUp();
        Shoot();
        Arrow arrow = Flying;
        Assert.Null(arrow.transform.parent);
        // At 45 degrees the launch speed of 40 splits into 40·cos45 ≈ 28.28 on each axis.
        Near(new Vector2(28.28f, 28.28f), arrow.Velocity, 0.1f);
        // A shot takes one bundle from the starting 10.
        Assert.Equal("9", TextOf("Bundles"));
        Assert.Null(Find("Shoot"));
        // Once the arrow flies, the trajectory line is cleared and the building UI is hidden.
        Assert.Equal(0, Get<LineRenderer>("Bow").positionCount);
        Assert.Null(Find("PillarBar"));
        Assert.Null(Find("RuneHolder"));
        Do("wait 0.5");
        // After half a second in flight, the arrow's rotation still matches its velocity
        // direction.
        Assert.Equal(Mathf.Atan2(arrow.Velocity.y, arrow.Velocity.x) * Mathf.Rad2Deg, arrow.transform.eulerAngles.z, 0);
    }

    [Fact]
    public void AnArrowOffBoundsEndsTheAttemptAndTheNextOneStartsAfresh()
    {
        Level(1);
        AimUp();
        Shoot();
        Arrow first = Flying;
        // A tap during flight, followed by 0.3 seconds, leaves the Heart inactive.
        Do("wait 0.2", "down 0 8", "up", "wait 0.3");
        Assert.False(Find("Heart"));
        Do("wait 1.5");
        // Unity's overloaded equality reports the destroyed first arrow as null, and a fresh arrow
        // sits on the bow.
        Assert.True(first == null);
        Assert.Equal(Find("Bow").transform, Flying.transform.parent);
        Assert.NotNull(Find("Heart"));
        // The rune placed before the shot is back in its talisman for the next attempt.
        Assert.Equal(new[] { "Split" }, Sprites("Talisman(Clone)"));
        Assert.NotNull(Find("PillarBar"));
        Assert.False(CupidController.s.Firing);
        Do("wait 1");
        // The camera settles back at the origin.
        Near(Vector2.zero, Camera.main.transform.position);
    }

    [Fact]
    public void TheGoalIsHitOnceAndTheLineStopsThere()
    {
        Level(1);
        LineRenderer line = Get<LineRenderer>("Bow");
        // Before any shot, the trajectory ends near x = 24, at the goal.
        Assert.Equal(24, line.GetPosition(line.positionCount - 1).x, 0);
        int hits = 0;
        // Counts goal events, so repeated contact during the 2-second wait would show as more than
        // one.
        GameManager.s.onGoalHit += () => hits++;
        Shoot();
        Do("wait 2");
        Assert.Equal(1, hits);
        Assert.True(Goal.s.hit);
        // The objective is only marked achieved once the player leaves through LevelSelection.
        Assert.False(ObjectiveHeart.ObjectiveAchieved);
        Assert.NotNull(Find("CompleteLevel"));
        Assert.True(GameManager.s.Player._bow.fired);
        Do("click LevelSelection");
        Assert.True(ObjectiveHeart.ObjectiveAchieved);
    }

    [Fact]
    public void TheTrajectoryTabStaysTenUnitsBehindAndSelectsCupid()
    {
        Level(1);
        Transform tab = Find("TrajectoryTab").transform, release = Find("ReleasePoint").transform;
        // The tab sits 10 units from the release point, and its own line's second point lies on
        // that point.
        Assert.Equal(10, Vector3.Distance(tab.position, release.position), 3);
        Near(release.position, Get<LineRenderer>("TrajectoryTab").GetPosition(1));
        // Touching the tab at (-28, -5) selects Cupid and starts firing, just as touching Cupid
        // does.
        Do("down -28 -5");
        Assert.Same(CupidController.s, GameManager.s.ObjectSelected);
        Assert.True(CupidController.s.Firing);
    }
}
