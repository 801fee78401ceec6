// Level2: the player walks along z through position0..position4; four enemies patrol to the
// sides, each more than 45 away from where the player shoots the others; reinforcements come from
// position6 or position7 to position8 or position9, then to position10 or position5.
using UnityEngine;

public static partial class Scenes
{
    static readonly Vector3[] level2Enemies = { At(30f, 8f), At(-44f, 25f), At(44f, 40f), At(-44f, 60f) };
    static readonly Vector3[] level2Path = { At(-15f, 62f), At(30f, 90f), At(-30f, 90f), At(25f, 70f), At(-25f, 70f), At(15f, 62f) };

    static void Level2()
    {
        Level level = BuildLevel();
        GameManager2 manager = Obj("GameManager").AddComponent<GameManager2>();
        manager.Positions = Positions(11, i => i < 5 ? At(0f, 5f + 10f * i) : level2Path[i - 5], i => i < 5 ? "playermovement" : "Untagged");
        manager.Tents = new GameObject[0];
        manager.Enemies = new GameObject[level2Enemies.Length];
        for (int i = 0; i < manager.Enemies.Length; i++)
        {
            GameObject enemy = manager.Enemies[i] = Enemy("Enemy" + (i + 1), level2Enemies[i]);
            GameObject[] waypoints = Waypoints(enemy, "Untagged");
            EnemyMovement2 movement = enemy.AddComponent<EnemyMovement2>();
            movement.Position1 = waypoints[0];
            movement.Position2 = waypoints[1];
            EnemyShoot2 shoot = enemy.AddComponent<EnemyShoot2>();
            shoot.Player = level.Player;
            shoot.Blood = level.Blood;
            shoot.HealthBar = level.HealthBar;
            shoot.GameOverLayer = level.GameOverLayer;
            EnemyController2 controller = enemy.AddComponent<EnemyController2>();
            controller.Player = level.Player;
            controller.Blood = level.Blood;
            controller.HealthBar = level.HealthBar;
            controller.GameOverLayer = level.GameOverLayer;
        }
        GameObject reinforcement = Prefab(Enemy("Soldier", default(Vector3)));
        EnemySpawnMovement2 spawn = reinforcement.AddComponent<EnemySpawnMovement2>();
        spawn.Player = level.Player;
        spawn.Position5 = manager.Positions[5];
        spawn.Position6 = manager.Positions[6];
        spawn.Position7 = manager.Positions[7];
        spawn.Position8 = manager.Positions[8];
        spawn.Position9 = manager.Positions[9];
        spawn.Position10 = manager.Positions[10];
        spawn.Blood = level.Blood;
        spawn.HealthBar = level.HealthBar;
        spawn.GameOverLayer = level.GameOverLayer;
        manager.EnemyToInstantiate = reinforcement;
        manager.LevelCompleteLayer = level.LevelCompleteLayer;
        manager.PauseLayer = level.PauseLayer;
        manager.GameOverLayer = level.GameOverLayer;
        manager.MissionBriefing = level.MissionBriefing;
        manager.ZoomView = level.ZoomView;
        manager.CrossHair = level.CrossHair;
        manager.Blood = level.Blood;
        manager.FPSPlayer = level.Player;

        PlayerController_Level2 player = level.Player.AddComponent<PlayerController_Level2>();
        player.HUDCamera = hudCamera;
        player.AlarmPosition = level.AlarmPosition;
        player.bullets = level.Bullets;
        player.enemyBlood = level.EnemyBlood;
        player.PauseLayer = level.PauseLayer;
        player.GameOverLayer = level.GameOverLayer;
        player.MissionBriefing = level.MissionBriefing;
        player.ZoomView = level.ZoomView;
        player.crossHair = level.CrossHair;
        player.currentDetonator = level.Explosion;
        player.PlayerCamera = level.PlayerCamera;
        player.Bullet = level.Bullet;
        player.Enemies = manager.Enemies;
        level.Player.AddComponent<PlayerMovement_Level2>();
        level.Player.AddComponent<MouseLooking>();

        BulletScript2 bullet = level.Bullet.AddComponent<BulletScript2>();
        bullet.PlayerCamera = level.PlayerCamera;
        bullet.BulletCamera = level.BulletCamera;
        bullet.GameControllerr = manager.gameObject;
    }
}
