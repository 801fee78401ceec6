// Level3: the player stands still; vehicles come from position0 through position1, park at
// position2 or position4 and drop an enemy at position3 or position5, who runs to a spot among
// position6..position14, laid on a line in front of the player. A vehicle is hit on its barrel,
// high enough that the line of fire passes over the enemies; its wheels meet the positions.
using UnityEngine;

public static partial class Scenes
{
    static readonly Vector3[] level3Path = { At(60f, 100f), At(30f, 70f), At(15f, 50f), At(10f, 45f), At(-15f, 50f), At(-10f, 45f) };

    static void Level3()
    {
        GameObject player = BuildLevel();
        GameManager3 manager = Wire(Part("GameControllerr", Obj("GameManager")).AddComponent<GameManager3>());
        manager.Positions = Positions(16, i => i < 6 ? level3Path[i] : i < 15 ? At(-24f + 6f * (i - 6), 30f) : At(0f, -20f), i => "Untagged");
        GameObject enemy = Prefab(Enemy("Enemy", default(Vector3)));
        Wire(enemy.AddComponent<EnemySpawnMovement3>());
        GameObject vehicle = Obj("Vehicle");
        vehicle.AddComponent<VehicleMovement3>().Enemy = enemy;
        Obj("Barrel", "barrel", vehicle, new Vector3(0f, 4f, 0f), 1.5f);
        Obj("Wheels", parent: vehicle, radius: 1.5f);
        manager.Vehicle = Prefab(vehicle);

        Wire(player.AddComponent<PlayerController_Level3>());
        player.AddComponent<MouseLooking>();
        Wire(((GameObject)parts["Bullet"]).AddComponent<BulletScript3>());
    }
}
