// Level2: the player walks along z through position0..position4; four enemies patrol to the
// sides, each more than 45 away from where the player shoots the others; reinforcements come from
// position6 or position7 to position8 or position9, then to position10 or position5.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Spawn spots of Enemy1 to Enemy4 in order, at ground height, since At puts y at 0.
    /// </summary>
    static readonly Vector3[] level2Enemies = { At(30f, 8f), At(-44f, 25f), At(44f, 40f), At(-44f, 60f) };
    /// <summary>
    /// These become position5 to position10 in turn: index i of the manager's positions takes entry
    /// i - 5, so position8 lands at (25, 0, 70).
    /// </summary>
    static readonly Vector3[] level2Path = { At(-15f, 62f), At(30f, 90f), At(-30f, 90f), At(25f, 70f), At(-25f, 70f), At(15f, 62f) };

    static void Level2()
    {
        GameObject player = BuildLevel();
        GameManager2 manager = Wire(Part("GameControllerr", Obj("GameManager")).AddComponent<GameManager2>());
        // Indexes 0 to 4 give the player's walk at z = 5 + 10i (position3 sits at z 35), tagged
        // playermovement; indexes 5 to 10 come from level2Path and stay untagged.
        manager.Positions = Positions(11, i => i < 5 ? At(0f, 5f + 10f * i) : level2Path[i - 5], i => i < 5 ? "playermovement" : "Untagged");
        manager.Tents = new GameObject[0];
        manager.Enemies = new GameObject[level2Enemies.Length];
        for (int i = 0; i < manager.Enemies.Length; i++)
        {
            GameObject enemy = manager.Enemies[i] = Enemy("Enemy" + (i + 1), level2Enemies[i]);
            // The waypoints here stay untagged, while Level1 tags its waypoints enemymove.
            GameObject[] waypoints = Waypoints(enemy, "Untagged");
            EnemyMovement2 movement = enemy.AddComponent<EnemyMovement2>();
            movement.Position1 = waypoints[0];
            movement.Position2 = waypoints[1];
            Wire(enemy.AddComponent<EnemyShoot2>());
            Wire(enemy.AddComponent<EnemyController2>());
        }
        // The Soldier is built at the origin and then taken out of the scene, so it never runs, is
        // never found and is never hit itself; only copies made from it join the scene.
        GameObject reinforcement = Prefab(Enemy("Soldier", default(Vector3)));
        EnemySpawnMovement2 spawn = Wire(reinforcement.AddComponent<EnemySpawnMovement2>());
        spawn.Position5 = manager.Positions[5];
        spawn.Position6 = manager.Positions[6];
        spawn.Position7 = manager.Positions[7];
        spawn.Position8 = manager.Positions[8];
        spawn.Position9 = manager.Positions[9];
        spawn.Position10 = manager.Positions[10];
        manager.EnemyToInstantiate = reinforcement;

        // The player controller gets the manager's own enemy array, not a copy of it.
        Wire(player.AddComponent<PlayerController_Level2>()).Enemies = manager.Enemies;
        player.AddComponent<PlayerMovement_Level2>();
        player.AddComponent<MouseLooking>();
        Wire(((GameObject)parts["Bullet"]).AddComponent<BulletScript2>());
    }
}
