/*
 * Drives each level's controller through pausing (by button and by Escape), zoom toggling,
 * emptying and reloading the magazine, and returning home, checking time scale, field of view,
 * sensitivity and bullet icons after each step.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ControlsTests
{
    [Theory]
    [InlineData("Level1", 2f)]
    [InlineData("Level2", 1f)]
    [InlineData("Level3", 2f)]
    public void PauseZoomMagazineAndHomeWorkOnEachLevelsController(string level, float reload)
    {
        Begin(level);
        foreach (string[] pauseAndResume in new[] { new[] { "tap PauseButton", "tap ResumeButton" }, new[] { "key Escape", "key Escape" } })
        {
            Do(pauseAndResume[0]);
            Assert.True(Shown("PauseLayer"));
            Assert.Equal(0f, Time.timeScale);
            Do(pauseAndResume[1]);
            Assert.False(Shown("PauseLayer"));
            Assert.Equal(1f, Time.timeScale);
        }

        Camera camera = Find("PlayerCamera").GetComponent<Camera>();
        Do("tap ZoomButton");
        Assert.Equal(30f, camera.fieldOfView);
        Assert.True(Shown("ZoomView") && !Shown("CrossHair"));
        Assert.Equal(5f, Constants.Sensitivity);
        Do("tap ZoomButton");
        Assert.Equal(30f, camera.fieldOfView);
        // A second tap straight after zooming in leaves the view at 30; after half a second the
        // next tap zooms out to 70.
        Do("wait 0.5");
        Do("tap ZoomButton");
        Assert.Equal(70f, camera.fieldOfView);
        Assert.True(!Shown("ZoomView") && Shown("CrossHair"));
        Assert.Equal(12f, Constants.Sensitivity);

        for (int i = 0; i < 6; i++) Shoot();
        Assert.Equal(0, Count("BulletIcon"));
        Do("tap Striker");
        // Reload takes the level's reload seconds: with 2, the magazine is still empty at 1.8 s
        // and full (six icons) at 2.1 s.
        Game.Wait(reload - 0.2f);
        Assert.Equal(0, Count("BulletIcon"));
        Game.Wait(0.3f);
        Assert.Equal(6, Count("BulletIcon"));

        Do("key Escape");
        Assert.StartsWith("LevelSelectionScene", Do("tap HomeButton"));
    }
}
