// The host's part: the scenes in build order, each holding just the objects that the scripts'
// fields, tags, names and lookups need, blank (no art), built with a few shared helpers. HUD
// buttons sit in front of a HUD camera far from the world, at fixed screen spots.
using UnityEngine;
using UnityEngine.UI;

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

    /// <summary>What every level has: the HUD with its layers and the player with its camera and
    /// the inactive bullet.</summary>
    class Level
    {
        public GameObject Striker, ZoomView, CrossHair, HealthBar, Blood, MissionBriefing, PauseLayer,
            GameOverLayer, LevelCompleteLayer, Player, Bullet, EnemyBlood, Explosion, AlarmPosition;
        public GameObject[] Bullets = new GameObject[6];
        public Camera PlayerCamera, BulletCamera;
    }

    static Level BuildLevel()
    {
        HudCamera();
        Level level = new Level();
        level.Striker = Button("Striker", null, 700f, 100f);
        Button("ZoomButton", null, 700f, 250f);
        Button("PauseButton", null, 740f, 440f);
        level.CrossHair = Item("CrossHair", null);
        level.ZoomView = Item("ZoomView", null);
        for (int i = 0; i < level.Bullets.Length; i++) level.Bullets[i] = Item("BulletIcon", null, 40f + 20f * i, 40f);
        level.HealthBar = Item("HealthBar", null, 100f, 440f);
        level.Blood = Item("Blood", null);
        level.Blood.AddComponent<Renderer>();
        level.MissionBriefing = Item("MissionBriefing", null);
        Button("ClearInstruction", level.MissionBriefing, 400f, 120f);
        level.PauseLayer = Item("PauseLayer", null);
        Button("ResumeButton", level.PauseLayer, 400f, 300f);
        Button("HomeButton", level.PauseLayer, 400f, 180f);
        level.GameOverLayer = Item("GameOverLayer", null);
        Button("RetryButton", level.GameOverLayer, 300f, 240f);
        Button("HomeButton", level.GameOverLayer, 500f, 240f);
        level.LevelCompleteLayer = Item("LevelCompleteLayer", null);
        Button("ContinueGame", level.LevelCompleteLayer, 400f, 240f);

        level.Player = Obj("FPSPlayer", radius: 0.5f);
        level.PlayerCamera = Obj("PlayerCamera", "MainCamera", level.Player, new Vector3(0f, 1f, 0f)).AddComponent<Camera>();
        level.PlayerCamera.fieldOfView = 70f;
        level.Bullet = Obj("Bullet", parent: level.Player, position: new Vector3(0f, 4f, 0f), radius: 2.5f);
        level.Bullet.AddComponent<Renderer>();
        level.Bullet.AddComponent<TrailRenderer>();
        level.BulletCamera = level.Bullet.AddComponent<Camera>();
        level.Bullet.SetActive(false);
        level.AlarmPosition = Obj("AlarmPosition", position: At(0f, 20f));
        level.EnemyBlood = Prefab(Obj("EnemyBlood"));
        level.Explosion = Prefab(Obj("Explosion"));
        return level;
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

    static GameObject[] Positions(int count, System.Func<int, Vector3> place, System.Func<int, string> tag)
    {
        GameObject[] positions = new GameObject[count];
        for (int i = 0; i < count; i++) positions[i] = Obj("position" + i, tag(i), null, place(i), 0.8f);
        return positions;
    }
}
