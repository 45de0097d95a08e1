/*
 * Checks behaviour that unfolds over time or depends on the screen: letterboxing, panning, pinch
 * zoom and following the arrow; a platform route and a crushing pillar sampled every 0.1 seconds;
 * and the intro demo scene's components and its timed move to the next demo. Sampled positions are
 * compared within tolerances, since a sample can fall between waypoints.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : Play
{
    [Fact]
    public void TheCameraPansZoomsFollowsTheArrowAndLetterboxes()
    {
        // At 1440x1080 (4:3), a 16:9 view is 810 pixels tall: 810/1080 = 0.75 of the height,
        // leaving 0.125 above and below.
        Screen.width = 1440;
        Level(1);
        Assert.Equal(0.75f, Camera.main.rect.height, 3);
        Assert.Equal(0.125f, Camera.main.rect.y, 3);
        // A 5-unit drag moves the camera to x = 3.
        Do("down 0 10", "move -5 10", "up");
        Assert.Equal(3, Camera.main.transform.position.x, 1);
        // Two touches spreading from 10 to 16 units apart zoom the camera to an orthographic size
        // of 14.4.
        Do("down -5 0 5 0", "move -8 0 8 0", "up");
        Assert.Equal(14.4f, Camera.main.orthographicSize, 1);
        Shoot();
        Do("wait 1");
        Assert.True(Camera.main.transform.position.x > 4);
    }

    [Fact]
    public void APlatformRidesItsRouteAndTheCrusherDropsToTheObstructionAndBack()
    {
        Level(1);
        var platform = new List<Vector2>();
        var crusher = new List<float>();
        for (int i = 0; i < 70; i++)
        {
            Do("wait 0.1");
            platform.Add(Find("Platform").transform.position);
            crusher.Add(Find("CrushingPillar").transform.position.y);
        }
        // Finds the first sample within 0.3 units of a point, searching from a given index.
        int First(Vector2 p, int from = 0) => platform.FindIndex(from, q => Vector2.Distance(p, q) < 0.3f);
        int end = First(new Vector2(0, -15)), corner = First(new Vector2(0, -10)), back = First(new Vector2(-10, -15), corner);
        Assert.True(end >= 0 && corner > end && back > corner);
        Assert.InRange(crusher.Min(), 9.3f, 9.5f);
        // After its lowest point, between 9.3 and 9.5, the crusher rises back to 16.
        Assert.Equal(16, crusher.Skip(crusher.IndexOf(crusher.Min())).Max(), 1);
    }

    [Fact]
    public void TheIntroPanelComesAndGoesAndTheDemoComponentsWork()
    {
        Start();
        var output = new StringWriter();
        Do("click Intro", "wait 0.2");
        // Console output is captured from here on so the build menu item's printed text can be
        // checked.
        Console.SetOut(output);
        Assert.Equal("GA FREE - Demo00 (960x600px)", Scene);
        Assert.False(GUIAnimSystemFREE.Instance.m_AutoAnimation);
        Assert.NotNull(Find("Panel (Middle Center)"));
        Near(new Vector2(3, 6), Find("Snapped").transform.position);
        // The value after the name sets the slider, so 0.25 becomes the cube's red channel.
        Do("click RedSlider 0.25");
        Assert.Equal(0.25f, Get<Renderer>("ColorCube").material.color.r);
        Do("click ColorLight");
        Assert.NotEqual(Color.white, Get<Light>("ColorLight").color);
        // 0.256 is shown rounded as 26%.
        Do("click SliderLabel 0.256");
        Assert.Equal("26%", TextOf("SliderLabel"));
        // Holding the touch for a second tilts the window.
        Do("down 30 15", "wait 1", "up");
        Assert.True(Find("TiltWindow").transform.localRotation.eulerAngles.y > 3);
        Do("click DisableBuildMenu");
        Assert.Null(Find("BuildMenu"));
        Do("click PlaceBuildMenu");
        Assert.False(Get<BuildMenuGUI>("BuildMenu").placeable);
        Near(Camera.main.WorldToScreenPoint(new Vector3(1, 2)), Find("BuildMenu").transform.position);
        Do("click BuildMenuItem");
        Assert.Contains("Default", output.ToString());
        // The panel leaves within about 1.9 seconds, and the next demo scene loads 0.5 seconds
        // later.
        Do("wait 1.9");
        Assert.Null(Find("Panel (Middle Center)"));
        Do("wait 0.5");
        Assert.Equal("GA FREE - Demo01 (960x600px)", Scene);
    }
}
