/*
 * Plays level 3, where vehicles 2 to 8 each arrive with an enemy. Three hits destroy a vehicle,
 * free its parking position and leave an explosion. Enemy8 is left for the slow-motion bullet, and
 * an idle player is shot down.
 */
using UnityEngine;
using Xunit;
using static Play;

public class Level3Tests
{
    [Fact]
    public void BlowingUpSevenVehiclesAndTheirEnemiesWins()
    {
        Begin("Level3");
        for (int n = 2; n <= 8; n++)
        {
            Assert.True(WaitFor(() => Shown("Enemy" + n), 10f));
            // Both the vehicle and its enemy exist before the first hit.
            Assert.Equal(2, Count("Vehicle" + n) + Count("Enemy" + n));
            int parked = Find("Vehicle" + n).GetComponent<VehicleMovement3>().positionOccupied;
            Assert.False(Parameters_Level3.PositionFree["position" + parked]);
            for (int hit = 0; hit < 3; hit++) Kill("Vehicle" + n);
            Assert.True(Parameters_Level3.PositionFree["position" + parked]);
            Assert.True(Shown("Explosion(Clone)"));
            // Enemy8 is kept alive for the final bullet.
            if (n < 8) Kill("Enemy" + n);
            if (n == 2)
            {
                // A second shot at the falling enemy counts it once.
                Do("tap Striker");
                Assert.Equal(1, Parameters_Level3.CurrentEnemies);
            }
        }
        FinishWithTheBullet("Enemy8");
        Assert.StartsWith("LevelSelectionScene", Do("tap ContinueGame"));
    }

    [Fact]
    public void TheDroppedEnemysFireEndsTheGame()
    {
        Begin("Level3");
        Assert.True(WaitFor(() => Health < 1f, 60f));
        Assert.True(WaitFor(() => Shown("GameOverLayer"), 100f));
        Assert.Equal(0f, Time.timeScale);
        Retry("Level3");
    }
}
