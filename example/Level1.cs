// Level1: the player walks along z through position0..position19; nine enemies patrol to the
// sides (the ninth beyond the eight that CheckTaskPerformed uses), each partnered and with a point
// to run to when alerted, nearer the player's path.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly float[,] level1Enemies =
    {
        // patrol x, z; run-to x, z
        { 40f, 10f, 20f, 14f }, { -40f, 20f, -20f, 22f }, { 40f, 30f, 20f, 32f }, { -40f, 36f, -20f, 38f },
        { 40f, 48f, 20f, 52f }, { -40f, 50f, -20f, 54f }, { 40f, 74f, 20f, 76f }, { -40f, 80f, -20f, 82f },
        { -50f, 100f, -70f, 110f },
    };

    static void Level1()
    {
        GameObject player = BuildLevel();
        GameObject timer = Part("TimerObject", Item("TimerObject", null, 400f, 440f));
        timer.AddComponent<Text>();
        timer.AddComponent<canvashandler>();

        GameManager1 manager = Wire(Part("GameControllerr", Obj("GameManager")).AddComponent<GameManager1>());
        manager.Positions = Positions(20, i => At(0f, 5f + 5f * i), i => "playermovement");
        manager.Enemies = new GameObject[level1Enemies.GetLength(0)];
        for (int i = 0; i < manager.Enemies.Length; i++)
            manager.Enemies[i] = Enemy("Enemy" + (i + 1), At(level1Enemies[i, 0], level1Enemies[i, 1]));
        for (int i = 0; i < manager.Enemies.Length; i++)
        {
            GameObject enemy = manager.Enemies[i];
            GameObject[] waypoints = Waypoints(enemy, "enemymove");
            EnemyMovement1 movement = enemy.AddComponent<EnemyMovement1>();
            movement.Position1 = waypoints[0];
            movement.Position2 = waypoints[1];
            EnemyShoot1 shoot = Wire(enemy.AddComponent<EnemyShoot1>());
            shoot.Partner = manager.Enemies[i == 8 ? 7 : i ^ 1];
            shoot.Position = Obj(enemy.name + "RunTo", position: At(level1Enemies[i, 2], level1Enemies[i, 3]), radius: 0.5f);
        }
        Wire(player.AddComponent<PlayerController_level1>());
        player.AddComponent<MouseLooking>();
        Wire(player.AddComponent<PlayerMovement_Level1>());
        Wire(((GameObject)parts["Bullet"]).AddComponent<BulletScript1>());
    }
}
