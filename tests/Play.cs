// Plays the example's scenes through the example's own commands, from a fresh start.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A fresh start of the program with only the given progress saved, then the scene.</summary>
    public static void Start(string scene, params string[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (string key in saved) PlayerPrefs.SetInt(key, 1);
        Constants.State = Constants.Game_State.In_Game;
        Constants.Sensitivity = 12f;
        UnityEngine.Random.InitState(7);
        Game.Start();
        if (scene == "MainMenuScene") return;
        Engine.Load(scene);
        Engine.Frame(Game.FrameTime);
    }

    /// <summary>Starts a level and clears its briefing.</summary>
    public static void Begin(string level)
    {
        Start(level);
        Assert.True(Shown("MissionBriefing"));
        Assert.Equal(0f, Time.timeScale);
        Do("tap ClearInstruction");
        Assert.False(Shown("MissionBriefing"));
        Assert.Equal(1f, Time.timeScale);
    }

    public static string Do(string command) { return Game.Do(command); }

    public static GameObject Find(string name) { return Engine.Objects.FirstOrDefault(g => g.name == name); }

    public static bool Shown(string name) { return Engine.Objects.Any(g => g.name == name && g.activeInHierarchy); }

    public static int Count(string name) { return Engine.Objects.Count(g => g.name == name && g.activeInHierarchy); }

    public static float Health { get { return Find("HealthBar").transform.localScale.x; } }

    /// <summary>Runs frames until the condition holds, for at most the given game-less seconds.</summary>
    public static bool WaitFor(Func<bool> condition, float seconds)
    {
        for (float t = 0f; t < seconds; t += Game.FrameTime)
        {
            if (condition()) return true;
            Engine.Frame(Game.FrameTime);
        }
        return condition();
    }

    /// <summary>Taps Striker once a bullet is in the magazine.</summary>
    public static void Shoot()
    {
        Assert.True(WaitFor(() => Count("BulletIcon") > 0, 3f));
        Do("tap Striker");
        Game.Wait(0.1f);
    }

    /// <summary>Shoots the last enemy: the slow-motion bullet flies while the player's camera is
    /// off, kills it and the level is complete, with no script exception on the way.</summary>
    public static void FinishWithTheBullet(string name)
    {
        Do("aim " + name);
        Do("tap Striker");
        Assert.True(Find("Bullet").activeSelf);
        Camera camera = Find("PlayerCamera").GetComponent<Camera>();
        Assert.False(camera.enabled);
        Assert.True(WaitFor(() => Time.timeScale == 0.1f, 1f));
        Assert.True(camera.enabled);
        Assert.True(WaitFor(() => Shown("LevelCompleteLayer"), 5f));
        Assert.Null(Find(name));
        Assert.Equal(0, Engine.Exceptions);
    }

    /// <summary>Taps RetryButton on the game-over layer: the line printed shows the fresh level with
    /// its briefing, and no other layer.</summary>
    public static void Retry(string level)
    {
        Assert.StartsWith(level + " | Striker ZoomButton PauseButton CrossHair MissionBriefing ClearInstruction |", Do("tap RetryButton"));
    }

    /// <summary>Shoots a firing enemy 1.6 s after a shot of its own showed the blood, before its
    /// next is due: once hit it fires no more, so the blood is gone for good when it is.</summary>
    public static void KillBetweenShots(string name)
    {
        Assert.True(WaitFor(() => Shown("Blood"), 30f));
        Game.Wait(1.6f);
        Kill(name);
        Game.Wait(1.4f);
        Assert.Null(Find(name));
        Assert.False(Shown("Blood"));
    }

    /// <summary>Aims at the enemy once a bullet is in the magazine and the player stands still,
    /// and shoots.</summary>
    public static void Kill(string name)
    {
        Assert.True(WaitFor(() => Shown(name), 10f), name + " never showed");
        Assert.True(WaitFor(() => Count("BulletIcon") > 0, 3f));
        Transform player = Find("FPSPlayer").transform;
        Vector3 last = player.position + Vector3.forward;
        Assert.True(WaitFor(() => { bool still = Vector3.Distance(last, player.position) == 0f; last = player.position; return still; }, 10f));
        Do("aim " + name);
        Shoot();
    }
}
