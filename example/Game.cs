// The host's commands, one a line, as the example reads them and the tests send them: each runs
// frames of 1/30 s with a frame's touches or key, then the status line tells what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    public const float FrameTime = 1f / 30f;

    /// <summary>Adds the scenes in build order and loads the first.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Load("MainMenuScene");
        Engine.Frame(FrameTime);
    }

    /// <summary>Runs one command: tap TAG, aim NAME, drag DX DY, key Escape, wait SECONDS.</summary>
    public static string Do(string command)
    {
        string[] words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        var scene = Engine.Objects;
        if (verb == "tap" && words.Length == 2) Tap(words[1]);
        else if (verb == "aim" && words.Length == 2) Aim(words[1]);
        else if (verb == "drag" && words.Length == 3) Drag(Number(words[1]), Number(words[2]));
        else if (verb == "key" && words.Length == 2) Engine.Frame(FrameTime, null, (KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
        else if (verb == "wait" && words.Length == 2) Wait(Number(words[1]));
        else return "commands: tap TAG, aim NAME, drag DX DY, key Escape, wait SECONDS, quit";
        if (Engine.Objects != scene) Engine.Frame(FrameTime);
        return Status();
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.Quitting; i++) Engine.Frame(FrameTime);
    }

    static Touch TouchAt(Vector3 position, TouchPhase phase, Vector2 delta = default(Vector2))
    {
        return new Touch { position = new Vector2(position.x, position.y), phase = phase, deltaPosition = delta };
    }

    /// <summary>A touch begins on the visible button or object with that tag, as seen by the
    /// first camera whose ray through that spot hits it.</summary>
    static void Tap(string tag)
    {
        foreach (GameObject target in Engine.Objects.Where(g => g.activeInHierarchy && g.tag == tag && g.collider).ToList())
            foreach (Camera camera in Engine.Objects.Select(g => g.GetComponent<Camera>()).Where(c => c && c.enabled && c.gameObject.activeInHierarchy).ToList())
            {
                Vector3 spot = camera.WorldToScreenPoint(target.transform.position);
                RaycastHit hit;
                if (spot.z > 0f && Physics.Raycast(camera.ScreenPointToRay(spot), out hit) && hit.collider.gameObject == target)
                {
                    Engine.Frame(FrameTime, new[] { TouchAt(spot, TouchPhase.Began) });
                    return;
                }
            }
        Engine.Frame(FrameTime);
    }

    static void Drag(float dx, float dy)
    {
        Vector3 center = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
        Engine.Frame(FrameTime, new[] { TouchAt(center, TouchPhase.Moved, new Vector2(dx, dy)) });
    }

    /// <summary>Turns the player to face the object (its collider, or its first child's), as a
    /// drag would.</summary>
    static void Aim(string name)
    {
        GameObject target = Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        Camera camera = Camera.main;
        MouseLooking looking = Engine.Objects.Select(g => g.GetComponent<MouseLooking>()).FirstOrDefault(m => m);
        if (!target || !camera || !looking)
        {
            Engine.Frame(FrameTime);
            return;
        }
        Collider box = target.GetComponentInChildren<Collider>();
        Vector3 d = (box ? box.transform.position : target.transform.position) - camera.transform.position;
        float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
        float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
        Vector3 angles = looking.transform.localEulerAngles;
        float turn = ((yaw - angles.y) % 360f + 540f) % 360f - 180f;
        float tilt = (angles.x > 180f ? angles.x - 360f : angles.x) - pitch;
        float scale = Constants.Sensitivity * looking.speed;
        Drag(turn / scale, tilt / scale);
    }

    /// <summary>The scene, the visible HUD items, the health bar's length and the clock where the
    /// scene has them, and which enemies and vehicles still stand.</summary>
    public static string Status()
    {
        string line = Engine.SceneName + " |";
        GameObject[] shown = Engine.Objects.Where(g => g.activeInHierarchy && g != Scenes.Hud && g.transform.root.gameObject == Scenes.Hud).ToArray();
        foreach (GameObject item in shown.Where(g => g.name != "BulletIcon" && g.name != "HealthBar" && g.name != "TimerObject"))
            line += " " + item.name;
        GameObject bar = Engine.Objects.FirstOrDefault(g => g.name == "HealthBar");
        if (bar) line += " | bullets " + shown.Count(g => g.name == "BulletIcon") + " | health " + bar.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture);
        GameObject timer = shown.FirstOrDefault(g => g.name == "TimerObject");
        if (timer && timer.GetComponent<Text>().text != "") line += " | clock " + timer.GetComponent<Text>().text;
        GameObject[] roots = Engine.Objects.Where(g => g.transform.parent == null).ToArray();
        string enemies = string.Join(" ", roots.Where(g => g.animation).Select(g => g.name));
        string vehicles = string.Join(" ", roots.Where(g => g.GetComponent<VehicleMovement3>()).Select(g => g.name));
        if (enemies != "") line += " | enemies " + enemies;
        if (vehicles != "") line += " | vehicles " + vehicles;
        return line;
    }
}
