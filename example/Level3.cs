// Level3: the player stands still; vehicles come from position0 through position1, park at
// position2 or position4 and drop an enemy at position3 or position5, who runs to a spot among
// position6..position14, laid on a line in front of the player.
using UnityEngine;

public static partial class Scenes
{
    static readonly Vector3[] level3Path = { At(60f, 100f), At(30f, 70f), At(15f, 50f), At(10f, 45f), At(-15f, 50f), At(-10f, 45f) };

    static void Level3()
    {
        Level level = BuildLevel();
        GameManager3 manager = Obj("GameManager").AddComponent<GameManager3>();
        manager.Positions = Positions(16, i => i < 6 ? level3Path[i] : i < 15 ? At(-24f + 6f * (i - 6), 30f) : At(0f, -20f), i => "Untagged");

        GameObject enemy = Prefab(Enemy("Enemy", default(Vector3)));
        EnemySpawnMovement3 spawn = enemy.AddComponent<EnemySpawnMovement3>();
        spawn.Player = level.Player;
        spawn.Blood = level.Blood;
        spawn.HealthBar = level.HealthBar;
        spawn.GameOverLayer = level.GameOverLayer;
        GameObject vehicle = Prefab(Obj("Vehicle", radius: 1.5f));
        vehicle.AddComponent<VehicleMovement3>().Enemy = enemy;

        manager.Vehicle = vehicle;
        manager.LevelCompleteLayer = level.LevelCompleteLayer;
        manager.PauseLayer = level.PauseLayer;
        manager.GameOverLayer = level.GameOverLayer;
        manager.MissionBriefing = level.MissionBriefing;
        manager.ZoomView = level.ZoomView;
        manager.CrossHair = level.CrossHair;
        manager.Blood = level.Blood;
        manager.FPSPlayer = level.Player;

        PlayerController_Level3 player = level.Player.AddComponent<PlayerController_Level3>();
        player.AlarmPosition = level.AlarmPosition;
        player.ZoomView = level.ZoomView;
        player.crossHair = level.CrossHair;
        player.HUDCamera = hudCamera;
        player.PauseLayer = level.PauseLayer;
        player.MissionBriefing = level.MissionBriefing;
        player.currentDetonator = level.Explosion;
        player.enemyBlood = level.EnemyBlood;
        player.PlayerCamera = level.PlayerCamera;
        player.Bullet = level.Bullet;
        player.bullets = level.Bullets;
        level.Player.AddComponent<MouseLooking>();

        BulletScript3 bullet = level.Bullet.AddComponent<BulletScript3>();
        bullet.PlayerCamera = level.PlayerCamera;
        bullet.BulletCamera = level.BulletCamera;
        bullet.GameControllerr = manager.gameObject;
    }
}
