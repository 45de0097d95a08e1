/*
 * Plays levels end to end through input scripts and checks how the flying arrow and the objects
 * around it respond. Each test loads a level with Level, runs command strings such as "click",
 * "down", "up", "move" and "wait" through Do, and fires with Shoot. It then reads the arrow
 * through Flying and scene objects through Find, Get, Count and TextOf. One test feeds raw Touch
 * values straight to Engine.Frame, and two require Engine.errors to stay empty.
 */
using UnityEngine;
using Xunit;

public class FlightTests : Play
{
    [Fact]
    public void AMetalWallBouncesTheArrowBackAndCannotBePicked()
    {
        Level(1);
        Do("click PillarButton(Clone)#2", "down 0 -5", "up", "down -20 -5", "up", "down 0 -4", "up");
        Assert.Null(GameManager.s.ObjectSelected);
        Shoot();
        Do("wait 0.6");
        // (-38, 0) within 0.5 means a speed of about 38, heading left with no vertical part.
        Near(new Vector2(-38, 0), Flying.Velocity, 0.5f);
        Assert.True(Flying.Position.x < -1);
    }

    [Fact]
    public void AnImpactPillarSlidesUntilItMeetsAnotherAndIsPutBackForTheNextAttempt()
    {
        Level(2);
        Do("click PillarButton(Clone)#2", "down 6 -5", "up", "click PillarButton(Clone)", "down 0 -5", "up");
        Transform impact = Find("Impact(Clone)").transform;
        Shoot(2);
        Do("wait 1");
        Near(new Vector2(4.8f, -5), impact.position);
        Assert.True(Flying.Velocity.x < -30);
        Do("wait 1.5");
        Near(new Vector2(0, -5), impact.position);
    }

    [Fact]
    public void APortalSendsTheArrowOutOfItsOtherEnd()
    {
        Level(3);
        Do("click PillarButton(Clone)", "down 0 -2", "up");
        Shoot();
        Do("wait 0.6");
        // With precision 1, xUnit rounds to one decimal place, so y must lie within about 0.05 of
        // 1.
        Assert.Equal(1, Flying.Position.y, 1);
        Near(new Vector2(38, 0), Flying.Velocity, 0.5f);
    }

    [Fact]
    public void ASpringLaunchesTheArrowAlongItsUpAndWoodStopsIt()
    {
        Level(4);
        Do("click PillarButton(Clone)", "down 1.414 -6.414", "up");
        Shoot(2);
        Do("wait 0.6");
        // (-28.28, 28.28) has a length of about 40 (28.28 × √2) and points 45° up and to the left.
        Near(new Vector2(-28.28f, 28.28f), Flying.Velocity, 0.5f);

        Do("wait 1.5", "click PillarButton(Clone)", "down -5 -5", "up", "click Shoot", "wait 0.5");
        Assert.Equal("8", TextOf("Bundles"));
        Assert.Equal(Find("Bow").transform, Flying.transform.parent);
        Assert.Equal(1, Count("Arrow(Clone)"));
    }

    [Fact]
    public void SplitShotsCollectTheHeartAndPopTheBalloon()
    {
        Level(4);
        Shoot(2);
        Do("wait 0.2", "down 0 8", "up", "wait 0.1", "down 10 8", "up", "wait 0.6");
        Assert.Null(Find("Heart"));
        Assert.Null(Find("Balloon"));
        Assert.True(ObjectiveHeart.ObjectiveAchieved);
    }

    [Fact]
    public void GhostAndChargeAimWhileHeldThenSendTheArrowWhereTheFingerLifted()
    {
        Level(2);
        Shoot(2);
        Do("wait 0.2", "down 0 5", "move 0 6");
        LineRenderer line = Get<LineRenderer>("AbilityLine");
        Assert.Equal(2, line.positionCount);
        Near(new Vector2(0, 6), line.GetPosition(0));
        Do("up", "wait 0.1");
        Assert.Equal(0, line.positionCount);
        Vector2 toFinger = new Vector2(0, 6) - Flying.Position;
        // Speed 10 toward the lift point (0, 6): an arrow at (0, 1), for example, would need a
        // velocity of (0, 10).
        Near(toFinger.normalized * 10, Flying.Velocity, 0.1f);
        Assert.True(Flying.isGhostArrow);
        Assert.InRange(Find("DurationBar").transform.localScale.x, 0.5f, 0.99f);

        Do("down 20 10", "up");
        Vector2 toCharge = new Vector2(20, 10) - Flying.Position;
        // The second press, at (20, 10), expects speed 40, four times the ghost's 10, within 1.
        Near(toCharge.normalized * 40, Flying.Velocity, 1);
        Assert.False(Flying.isGhostArrow);
    }

    [Fact]
    public void GhostFollowsItsOwnFingerAfterAnEarlierFingerLifts()
    {
        Level(2);
        Shoot(2);
        Do("wait 0.2");
        Touch Finger(int id, TouchPhase phase, float x, float y) =>
            new Touch { fingerId = id, phase = phase, position = Camera.main.WorldToScreenPoint(new Vector3(x, y)) };
        // Finger 1 begins while finger 0 is held, finger 0 ends one frame later, and finger 1 then
        // stays alone until it ends at (0, 6).
        Engine.Frame(Finger(0, TouchPhase.Stationary, -10, 10), Finger(1, TouchPhase.Began, 0, 6));
        Engine.Frame(Finger(0, TouchPhase.Ended, -10, 10), Finger(1, TouchPhase.Stationary, 0, 6));
        Engine.Frame(Finger(1, TouchPhase.Stationary, 0, 6));
        Engine.Frame(Finger(1, TouchPhase.Ended, 0, 6));
        Do("wait 0.1");
        Assert.Empty(Engine.errors);
        Assert.True(Flying.isGhostArrow);
        Assert.Equal(10, Flying.Velocity.magnitude, 1);
    }

    [Fact]
    public void AnArrowBouncedOffAPillarIntoGroundEndsTheAttempt()
    {
        Level(1);
        Do("click PillarButton(Clone)", "down 0 15", "up");
        AimUp();
        // A 0.8 box at (-1, 15.2) spans x from -1.4 to -0.6 and y from 14.8 to 15.6, beside the
        // point (0, 15) pressed above.
        GameObject ground = new GameObject("Ground") { layer = 8 };
        ground.transform.position = new Vector3(-1, 15.2f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        Shoot();
        Do("wait 0.8");
        Assert.Empty(Engine.errors);
        Assert.Equal(Find("Bow").transform, Flying.transform.parent);
    }

    [Fact]
    public void RedirectSteersTheArrowWhileHeld()
    {
        Level(3);
        Shoot();
        Do("wait 0.2", "down -5 15", "wait 0.2");
        Assert.NotNull(Find("DurationBar"));
        Assert.True(Flying.Velocity.y > 5);
        Do("up");
        Assert.Null(Find("DurationBar"));
    }
}
