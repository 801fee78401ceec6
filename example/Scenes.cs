// The host's part: the scenes in build order, each holding just the objects that the scripts'
// fields, tags, names and lookups need, blank (no art), built with a few shared helpers. HUD
// buttons sit in front of a HUD camera far from the world, at fixed screen spots.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The running scene's HUD root; its visible items make the status line.</summary>
    public static GameObject Hud;
    static Camera hudCamera;

    public static void Register()
    {
        Engine.AddScene("MainMenuScene", MainMenu);
        Engine.AddScene("LevelSelectionScene", LevelSelection);
        Engine.AddScene("Level1", Level1);
        Engine.AddScene("Level2", Level2);
        Engine.AddScene("Level3", Level3);
    }

    static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null, Vector3 position = default(Vector3), float radius = 0f)
    {
        GameObject g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = position;
        if (radius > 0f) g.AddComponent<Collider>().radius = radius;
        return g;
    }

    static Vector3 At(float x, float z) { return new Vector3(x, 0f, z); }

    static GameObject Prefab(GameObject template)
    {
        Engine.MakePrefab(template);
        return template;
    }

    static void HudCamera()
    {
        Hud = Obj("HUD", position: new Vector3(0f, 5000f, 0f));
        hudCamera = Hud.AddComponent<Camera>();
    }

    /// <summary>An item of the HUD at a screen spot, 10 units in front of the HUD camera; a
    /// button (one with a tag) can be hit.</summary>
    static GameObject Item(string name, GameObject parent, float x = 400f, float y = 240f, string tag = null)
    {
        GameObject g = Obj(name, tag ?? "Untagged", parent ?? Hud, radius: tag == null ? 0f : 0.3f);
        Ray ray = hudCamera.ScreenPointToRay(new Vector3(x, y, 0f));
        g.transform.position = ray.origin + ray.direction * 10f;
        return g;
    }

    static GameObject Button(string tag, GameObject parent, float x, float y) { return Item(tag, parent, x, y, tag); }

    static void MainMenu()
    {
        HudCamera();
        MainMenuScript menu = Obj("MainMenu").AddComponent<MainMenuScript>();
        menu.hudCamera = hudCamera;
        menu.play = Button("playBtn", null, 400f, 300f);
        menu.rate = Button("rateBtn", null, 400f, 150f);
    }

    static void LevelSelection()
    {
        HudCamera();
        LevelSelectionScript selection = Obj("LevelSelection").AddComponent<LevelSelectionScript>();
        selection.hudcamera = hudCamera;
        Button("level1", null, 200f, 300f);
        Button("level2", null, 400f, 300f);
        Button("level3", null, 600f, 300f);
        Button("HomeButton", null, 60f, 420f);
        selection.Locked2 = Item("Locked2", null, 400f, 300f);
        selection.Locked3 = Item("Locked3", null, 600f, 300f);
        selection.LoadingScreen = Item("LoadingScreen", null);
    }

    /// <summary>What every level has, by the names of the scripts' fields that take it: the HUD
    /// with its layers and the player with its camera and the inactive bullet.</summary>
    static readonly Dictionary<string, object> parts = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

    /// <summary>Fills the script's empty public fields that are named after a part of the level,
    /// as the editor's inspector would hold them.</summary>
    static T Wire<T>(T script) where T : Component
    {
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            object part;
            if (field.GetValue(script) == null && parts.TryGetValue(field.Name, out part) && field.FieldType.IsInstanceOfType(part))
                field.SetValue(script, part);
        }
        return script;
    }

    static GameObject Part(string name, GameObject part, params string[] otherNames)
    {
        parts[name] = part;
        foreach (string other in otherNames) parts[other] = part;
        return part;
    }

    static GameObject BuildLevel()
    {
        HudCamera();
        parts.Clear();
        parts["HUDCamera"] = hudCamera;
        Button("Striker", null, 700f, 100f);
        Button("ZoomButton", null, 700f, 250f);
        Button("PauseButton", null, 740f, 440f);
        Part("CrossHair", Item("CrossHair", null));
        Part("ZoomView", Item("ZoomView", null));
        GameObject[] bullets = new GameObject[6];
        for (int i = 0; i < bullets.Length; i++) bullets[i] = Item("BulletIcon", null, 40f + 20f * i, 40f);
        parts["bullets"] = bullets;
        Part("HealthBar", Item("HealthBar", null, 100f, 440f));
        Part("Blood", Item("Blood", null)).AddComponent<Renderer>();
        Button("ClearInstruction", Part("MissionBriefing", Item("MissionBriefing", null)), 400f, 120f);
        GameObject pause = Part("PauseLayer", Item("PauseLayer", null));
        Button("ResumeButton", pause, 400f, 300f);
        Button("HomeButton", pause, 400f, 180f);
        GameObject gameOver = Part("GameOverLayer", Item("GameOverLayer", null));
        Button("RetryButton", gameOver, 300f, 240f);
        Button("HomeButton", gameOver, 500f, 240f);
        Button("ContinueGame", Part("LevelCompleteLayer", Item("LevelCompleteLayer", null)), 400f, 240f);

        GameObject player = Part("FPSPlayer", Obj("FPSPlayer", radius: 0.5f), "Player");
        Camera camera = Obj("PlayerCamera", "MainCamera", player, new Vector3(0f, 1f, 0f)).AddComponent<Camera>();
        camera.fieldOfView = 70f;
        parts["PlayerCamera"] = camera;
        GameObject bullet = Part("Bullet", Obj("Bullet", parent: player, position: new Vector3(0f, 4f, 0f), radius: 2.5f));
        bullet.AddComponent<Renderer>();
        bullet.AddComponent<TrailRenderer>();
        parts["BulletCamera"] = bullet.AddComponent<Camera>();
        bullet.SetActive(false);
        Part("AlarmPosition", Obj("AlarmPosition", position: At(0f, 20f)));
        Part("enemyBlood", Prefab(Obj("EnemyBlood")));
        Part("currentDetonator", Prefab(Obj("Explosion")));
        return player;
    }

    /// <summary>An enemy: a root with an Animation and its scripts, and a child hit box.</summary>
    static GameObject Enemy(string name, Vector3 position)
    {
        GameObject enemy = Obj(name, position: position);
        enemy.AddComponent<Animation>();
        Obj("HitBox", "enemy", enemy, new Vector3(0f, 1f, 0f), 1f);
        return enemy;
    }

    /// <summary>Two waypoints 4 units before and after the enemy along z.</summary>
    static GameObject[] Waypoints(GameObject enemy, string tag)
    {
        Vector3 p = enemy.transform.position;
        return new[] { Obj(enemy.name + "Waypoint1", tag, null, At(p.x, p.z - 4f), 0.5f), Obj(enemy.name + "Waypoint2", tag, null, At(p.x, p.z + 4f), 0.5f) };
    }

    static GameObject[] Positions(int count, Func<int, Vector3> place, Func<int, string> tag)
    {
        GameObject[] positions = new GameObject[count];
        for (int i = 0; i < count; i++) positions[i] = Obj("position" + i, tag(i), null, place(i), 0.8f);
        return positions;
    }
}
