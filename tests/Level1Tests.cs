/*
 * Plays level 1 to a win and to defeat. Clearing the enemies ends on the slow-motion bullet and
 * continues to level 2. Killing the first eight wins with Enemy9 still standing and saves Level2.
 * A partner's death sends an enemy to shoot the player down, and the clock reaching zero ends the
 * game.
 */
using UnityEngine;
using Xunit;
using static Play;

public class Level1Tests
{
    [Fact]
    public void ClearingTheEnemiesWinsByTheSlowMotionBulletAndContinuesToLevel2()
    {
        Begin("Level1");
        Assert.Contains("clock 2:00", Do("wait 0.1"));
        GameObject enemy = Find("Enemy1");
        Kill("Enemy1");
        Assert.True(enemy.animation.IsPlaying("Die_knocked_backward"));
        Assert.NotNull(Find("EnemyBlood(Clone)"));
        float z = Find("FPSPlayer").transform.position.z;
        Game.Wait(0.5f);
        // Half a second after the kill, the dead enemy reads false through Object's bool operator,
        // and the player has moved forward along z.
        Assert.False(enemy);
        Assert.True(Find("FPSPlayer").transform.position.z > z);
        foreach (string name in new[] { "Enemy2", "Enemy3", "Enemy4", "Enemy5", "Enemy6", "Enemy7", "Enemy9" }) Kill(name);
        Assert.True(WaitFor(() => Find("Enemy9") == null, 1f));
        FinishWithTheBullet("Enemy8");
        Assert.StartsWith("Level2 ", Do("tap ContinueGame"));
    }

    [Fact]
    public void ReachingPosition19WinsWhileTheNinthEnemyStandsAndSavesLevel2()
    {
        Begin("Level1");
        for (int i = 1; i <= 8; i++) Kill("Enemy" + i);
        Assert.True(WaitFor(() => Shown("LevelCompleteLayer"), 10f));
        Assert.True(Shown("Enemy9"));
        Assert.False(Shown("TimerObject"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
        Do("tap PauseButton");
        Assert.False(Shown("PauseLayer"));
    }

    [Fact]
    public void AnEnemyWhosePartnerFallsRunsToItsPointAndShootsThePlayerDown()
    {
        Begin("Level1");
        GameObject enemy = Find("Enemy2");
        Kill("Enemy1");
        Game.Wait(1f);
        Assert.False(enemy.GetComponent<EnemyMovement1>().enabled);
        Assert.True(enemy.animation.IsPlaying("Run"));
        Assert.True(WaitFor(() => Shown("Blood"), 30f));
        Assert.True(WaitFor(() => Health < 1f, 30f));
        Assert.True(WaitFor(() => Shown("GameOverLayer"), 100f));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Health);
        // Retry starts level 1 again, and the test expects full health of 1 there.
        Retry("Level1");
        Assert.Equal(1f, Health);
    }

    [Fact]
    public void AnEnemyShotDeadBeforeItsNextShotFiresNoMore()
    {
        Begin("Level1");
        Kill("Enemy1");
        KillBetweenShots("Enemy2");
    }

    [Fact]
    public void TheClockStopsWhilePausedAndEndsTheGameAt0_00()
    {
        Begin("Level1");
        // 10.5 s takes the clock from 2:00 to 1:50. 30 s paused leave it there, and 109 s more
        // bring it to 0:01. The game then ends within 2 more seconds, and the timer is hidden.
        Assert.Contains("clock 1:50", Do("wait 10.5"));
        Do("key Escape");
        Assert.Contains("clock 1:50", Do("wait 30"));
        Do("key Escape");
        Assert.Contains("clock 0:01", Do("wait 109"));
        Assert.False(Shown("GameOverLayer"));
        Assert.True(WaitFor(() => Shown("GameOverLayer"), 2f));
        Assert.False(Shown("TimerObject"));
        Assert.Equal(0f, Time.timeScale);
    }
}
