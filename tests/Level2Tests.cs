/*
 * Plays level 2, where four guards stand at the start. Killing all four raises the red alert,
 * after which soldiers keep coming until eleven have been created, and killing them unlocks level
 * 3. Left alone, a guard that is shot at, or reinforcements at their posts, shoot the player down.
 */
using UnityEngine;
using Xunit;
using static Play;

public class Level2Tests
{
    static void ClearTheGuards()
    {
        Begin("Level2");
        for (int i = 1; i <= 3; i++) Kill("Enemy" + i);
        // Three dead guards do not raise the alert; the fourth raises it within a second.
        Assert.False(Parameters_Level2.EnemiesRedAlert);
        Kill("Enemy4");
        Assert.True(WaitFor(() => Parameters_Level2.EnemiesRedAlert, 1f));
    }

    [Fact]
    public void ClearingTheGuardsRaisesTheAlarmAndBeatingElevenEnemiesUnlocksLevel3()
    {
        Start("Level2");
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
        ClearTheGuards();
        // Up to twelve rounds of a 2.2 s wait and one kill, stopping once eleven soldiers have
        // been created and one is left for the final bullet.
        for (int i = 0; i < 12 && (Parameters_Level2.TotalEnemiesCreated < 11 || Parameters_Level2.CurrentEnemies > 1); i++)
        {
            Game.Wait(2.2f);
            Kill("Soldier(Clone)");
        }
        Assert.Equal(11, Parameters_Level2.TotalEnemiesCreated);
        Assert.Equal(1, Parameters_Level2.CurrentEnemies);
        // Level 3 stays locked while that last soldier lives.
        Assert.Equal(0, PlayerPrefs.GetInt("Level3"));
        Game.Wait(2.2f);
        FinishWithTheBullet("Soldier(Clone)");
        Assert.Equal(11, Parameters_Level2.TotalEnemiesCreated);
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.StartsWith("Level3 ", Do("tap ContinueGame"));
    }

    [Fact]
    public void AGuardShotAtWithin45FiresUntilTheGameIsOver()
    {
        Begin("Level2");
        Game.Wait(2f);
        Shoot();
        // One shot after two seconds stops Enemy1's movement script while Enemy2 keeps moving.
        Assert.False(Find("Enemy1").GetComponent<EnemyMovement2>().enabled);
        Assert.True(Find("Enemy2").GetComponent<EnemyMovement2>().enabled);
        Assert.True(WaitFor(() => Health < 1f, 30f));
        Assert.True(WaitFor(() => Shown("GameOverLayer"), 100f));
        Assert.Equal(0f, Time.timeScale);
        Retry("Level2");
    }

    [Fact]
    public void AGuardShotDeadBeforeItsNextShotFiresNoMore()
    {
        Begin("Level2");
        Game.Wait(2f);
        Shoot();
        KillBetweenShots("Enemy1");
    }

    [Fact]
    public void ReinforcementsRunToTheirPostsAndShootThePlayerDown()
    {
        ClearTheGuards();
        // With no kills after the alert, posts position10 and position5 fill up. The created count
        // is 6 then and still 6 when the game ends.
        Assert.True(WaitFor(() => !Parameters_Level2.PositionFree["position10"] && !Parameters_Level2.PositionFree["position5"], 20f));
        Assert.Equal(6, Parameters_Level2.TotalEnemiesCreated);
        Assert.True(WaitFor(() => Shown("GameOverLayer"), 100f));
        Assert.Equal(0f, Health);
        Assert.Equal(6, Parameters_Level2.TotalEnemiesCreated);
    }
}
