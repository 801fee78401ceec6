/*
 * Covers the menus and shared input code: the main menu's ad calls, store link, play button and
 * Escape quit, and level selection's locks. It also covers the gun table built from PlayerPrefs,
 * the touch-to-mouse bridge in a scene built from scratch, and mouse look with zoom and a pitch
 * limit. The tests expect the text that Do returns to begin with the scene open after the step.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void MainMenuShowsAdsOpensLevelSelectionAndStorePageAndQuits()
    {
        Start("MainMenuScene");
        Assert.Contains("AdNetwork: loadAdNetwork()", Engine.Log);
        Assert.Contains("AdMob: showInterstitial()", Engine.Log);
        Assert.StartsWith("MainMenuScene", Do("tap rateBtn"));
        Assert.Contains("OpenURL market://details?id=com.draviria.swatsnipercombat", Engine.Log);
        Assert.StartsWith("LevelSelectionScene", Do("tap playBtn"));
        Start("MainMenuScene");
        Do("key Escape");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void LevelSelectionKeepsLockedLevelsShutAndGoesHome()
    {
        Start("LevelSelectionScene");
        Assert.True(Shown("Locked2") && Shown("Locked3"));
        // Taps on locked levels leave the selection scene open.
        Assert.StartsWith("LevelSelectionScene", Do("tap level2"));
        Assert.StartsWith("LevelSelectionScene", Do("tap level3"));
        Assert.StartsWith("MainMenuScene", Do("tap HomeButton"));
        Start("LevelSelectionScene");
        Assert.StartsWith("MainMenuScene", Do("key Escape"));
        Start("LevelSelectionScene");
        Assert.StartsWith("Level1 ", Do("tap level1"));
    }

    [Fact]
    public void SavedLevel2UnlocksItBehindTheLoadingScreen()
    {
        Start("LevelSelectionScene", "Level2");
        Assert.False(Shown("Locked2"));
        Assert.True(Shown("Locked3"));
        GameObject loading = Find("LoadingScreen");
        // The loading screen stays hidden until an unlocked level is tapped, then shows as that
        // level loads.
        Assert.False(loading.activeSelf);
        Assert.StartsWith("Level2 ", Do("tap level2"));
        Assert.True(loading.activeSelf);
    }

    [Fact]
    public void BoughtHkShowsInLevels2And3WhileLevel1StaysFixed()
    {
        PlayerPrefs.DeleteAll();
        // With PlayerPrefs cleared the HK gun is not owned. Saving Level2_HKGUN makes it available
        // on levels 2 and 3 only, while level 1 keeps the AK47 and level 3 has no sniper.
        Assert.Equal(0, Constants.GetGuns()[2][GUN_TYPE.HKGUN]);
        PlayerPrefs.SetInt("Level2_HKGUN", 1);
        var guns = Constants.GetGuns();
        Assert.Equal(1, guns[2][GUN_TYPE.HKGUN]);
        Assert.Equal(1, guns[3][GUN_TYPE.HKGUN]);
        Assert.Equal(0, guns[1][GUN_TYPE.HKGUN]);
        Assert.Equal(1, guns[1][GUN_TYPE.AK47]);
        Assert.Equal(0, guns[3][GUN_TYPE.SNIPER]);
    }

    /// <summary>
    /// Counts the OnMouseDown messages that reach its object.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public int presses;
        void OnMouseDown() { presses++; }
    }

    [Fact]
    public void TouchToMouseSendsOnMouseDownToTheObjectUnderABeginningTouch()
    {
        Engine.Reset();
        Receiver receiver = null;
        // The scene holds a main camera at the origin facing +z and a sphere collider 10 units
        // ahead. The screen centre, (400, 240) on the 800 by 480 screen, aims straight at it.
        Engine.AddScene("Touch", () =>
        {
            new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            new GameObject("Input").AddComponent<TouchToMouse>();
            GameObject target = new GameObject("Target");
            target.transform.position = new Vector3(0f, 0f, 10f);
            target.AddComponent<Collider>();
            receiver = target.AddComponent<Receiver>();
        });
        Engine.Load("Touch");
        Touch touch = new Touch { position = new Vector2(400f, 240f), phase = TouchPhase.Moved };
        Engine.Frame(Game.FrameTime, new[] { touch });
        // A moving touch sends nothing; only the frame in which the touch begins sends
        // OnMouseDown.
        Assert.Equal(0, receiver.presses);
        touch.phase = TouchPhase.Began;
        Engine.Frame(Game.FrameTime, new[] { touch });
        Assert.Equal(1, receiver.presses);
        // At (40, 40) the touch still begins, but its ray leans far left and down and passes wide
        // of the target, so the count stays 1.
        touch.position = new Vector2(40f, 40f);
        Engine.Frame(Game.FrameTime, new[] { touch });
        Assert.Equal(1, receiver.presses);
    }

    [Fact]
    public void MouseLookingTurnsThePlayerSlowerWhenZoomedAndNotWhileDisabled()
    {
        Start("Level3");
        Transform player = Find("FPSPlayer").transform;
        // Dragging does nothing until the instruction is cleared.
        Do("drag 100 50");
        Assert.Equal(0f, player.localEulerAngles.y);
        Do("tap ClearInstruction");
        Do("drag 100 50");
        // A 100 by 50 drag turns 12 degrees of yaw and 6 of pitch upward, shown as 354:
        // sensitivity 12 times pixels over 100.
        Assert.Equal(12f, player.localEulerAngles.y, 3);
        Assert.Equal(360f - 6f, player.localEulerAngles.x, 3);
        Do("tap ZoomButton");
        Do("drag 100 0");
        // Zoomed, sensitivity 5 turns 100 pixels into only 5 more degrees, giving 17.
        Assert.Equal(17f, player.localEulerAngles.y, 3);
        Do("drag 0 10000");
        // A 10000-pixel drag would be 500 degrees, but pitch stops at 60 degrees up, shown as 300.
        Assert.Equal(360f - 60f, player.localEulerAngles.x, 3);
    }
}
