/*
 * Each fact loads a level through Level, puts the player near one enemy with Teleport, and drives
 * steps with Host.Run commands ("wait n", "f" to fire) or with Until, whose returned count is
 * checked against step ranges. It then asserts the enemy's state, position or flip, and the
 * player's score or hp. At the 0.02 s step that the player tests' gravity figure implies, 100
 * steps make two seconds.
 */
using UnityEngine;
using Xunit;
using static Game;

public class EnemyTests
{
    [Fact]
    public void E1TurnsOnlyPastALimitWhileHeadingOut()
    {
        Level();
        Teleport(6.5f);
        E1Control e1 = Find<E1Control>("E1");
        Until(() => e1.enemyState == EnemyState.turn);
        // The turn is reached only at or past x 9.5 while heading right, and speed is already
        // negated to -0.5 while the sprite is not yet flipped.
        Assert.True(e1.transform.position.x >= 9.5f);
        Assert.Equal(-0.5f, e1.speed);
        Assert.False(e1.render.flipX);
        Host.Run("wait 20");
        Assert.Equal(EnemyState.run, e1.enemyState);
        Assert.True(e1.transform.position.x < 9.5f);
        // Heading left, the other limit of 7.5 applies and the sprite is now flipped.
        Until(() => e1.enemyState == EnemyState.turn);
        Assert.True(e1.transform.position.x <= 7.5f);
        Assert.True(e1.render.flipX);
    }

    [Fact]
    public void APlayersBulletKillsAnEnemyForItsScore()
    {
        PlayerControl player = Level();
        Teleport(6.5f);
        Host.Run("f");
        // Forty steps let the shot reach E1, kill it for 100 and be removed.
        Host.Run("wait 40");
        Assert.Equal(EnemyState.die, Find<E1Control>("E1").enemyState);
        Assert.Equal(100, player.Score);
        Assert.Null(Find("Bullet(Clone)"));
    }

    [Fact]
    public void E3WalksOffThePlatformRoundTheCornerAndDownItsSide()
    {
        Level();
        Teleport(10f);
        E3Control e3 = Find<E3Control>("E3");
        Until(() => e3.enemyState == EnemyState.turn);
        // At the corner E3 is rotated to 270 degrees and snapped to x 12.625, while trs, a
        // separate transform, still sits at y 0.
        Assert.Equal(270f, e3.transform.eulerAngles.z);
        Assert.Equal(12.625f, e3.transform.position.x);
        Assert.Equal(0f, e3.trs.position.y);
        Host.Run("wait 30");
        Assert.Equal(EnemyState.run, e3.enemyState);
        Assert.Equal(12.625f, e3.transform.position.x);
        // Running down the side keeps x fixed while y drops.
        Assert.True(e3.transform.position.y < -0.05f);
    }

    [Fact]
    public void E4ShootsThePlayerInFrontNoSoonerThanItsRate()
    {
        PlayerControl player = Level();
        Teleport(14.8f);
        E4Control e4 = Find<E4Control>("E4");
        Host.Run("wait 15");
        Assert.Equal(EnemyState.attack, e4.enemyState);
        Assert.NotNull(Find("MonkeyBullet(Clone)"));
        Until(() => e4.enemyState == EnemyState.run);
        Assert.Equal(2, player.hp);
        Assert.Null(Find("MonkeyBullet(Clone)"));
        // The next attack is timed from E4's return to run and must come within TimeRate plus 0.05
        // s, under three steps.
        float ran = Time.time;
        Until(() => player.playerState == PlayerControl.PlayerState.idle);
        Teleport(14.8f);
        Until(() => e4.enemyState == EnemyState.attack);
        Assert.InRange(Time.time - ran, e4.TimeRate, e4.TimeRate + 0.05f);
        // Dead, it neither attacks the player in front nor stops turning as it falls.
        Level();
        e4 = Find<E4Control>("E4");
        // From 13.6 the shot reaches E4, and standing in front at 14.8 afterwards must start no
        // attack.
        Teleport(13.6f);
        Host.Run("f");
        Until(() => e4.enemyState == EnemyState.die);
        Teleport(14.8f);
        Host.Run("wait 5");
        Assert.Equal(EnemyState.die, e4.enemyState);
        Assert.NotEqual(0f, e4.transform.eulerAngles.z);
    }

    [Fact]
    public void E5BobsAFifthAboveAndBelowItsStart()
    {
        Level();
        Teleport(17f);
        Transform e5 = Find("E5").transform;
        // The extremes start outside the bob's range, so the first samples replace them.
        float low = 0, high = -2;
        // Engine.Step in the loop's increment takes one step per sample.
        for (int i = 0; i < 200; i++, Engine.Step())
        {
            low = System.Math.Min(low, e5.position.y);
            high = System.Math.Max(high, e5.position.y);
        }
        // Both ranges lie about 0.2 from -0.75.
        Assert.InRange(low, -0.96f, -0.95f);
        Assert.InRange(high, -0.55f, -0.54f);
    }

    [Fact]
    public void E6FacesThePlayerTurnsEveryTwoSecondsAndGoesAtOnce()
    {
        PlayerControl player = Level();
        Teleport(20f);
        E6Control e6 = Find<E6Control>("E6");
        Host.Run("wait 2");
        Assert.False(e6.render.flipX);
        Assert.Equal(180f, e6.transform.eulerAngles.y);
        Until(() => e6.enemyState == EnemyState.turn);
        Until(() => e6.enemyState == EnemyState.idle);
        // The 99 to 101 steps between turns are the two seconds.
        Assert.InRange(Until(() => e6.enemyState == EnemyState.turn), 99, 101);
        Host.Run("f");
        Host.Run("wait 20");
        Assert.Null(Find("E6"));
        Assert.NotNull(Find("E6Effect(Clone)"));
        Assert.Equal(100, player.Score);
    }

    [Fact]
    public void E7ClimbsPausesAndDiesToAStompWithItsThread()
    {
        PlayerControl player = Level();
        Teleport(23f);
        E7Control e7 = Find<E7Control>("E7");
        LineRenderer thread = Find<LineRenderer>("Thread");
        Until(() => e7.enemyState == EnemyState.idle);
        Assert.Equal(0.5f, e7.transform.position.y);
        Assert.Equal(e7.transform.position, thread.GetPosition(1));
        // The pause lasts 124 to 126 steps, about 2.5 s.
        Assert.InRange(Until(() => e7.enemyState == EnemyState.run), 124, 126);
        player.isHit = true;
        // Placed 0.6 above E7, the player lands on it; the stomp scores 200 and removes the
        // thread.
        player.transform.position = e7.transform.position + new Vector3(0, 0.6f);
        Host.Run("wait 10");
        Assert.Equal(EnemyState.die, e7.enemyState);
        Assert.Null(Find("Thread"));
        Assert.Equal(200, player.Score);
    }

    [Fact]
    public void E8HopsEveryTwoSecondsAndLandsIntoIdle()
    {
        Level();
        Teleport(26f);
        E8Control e8 = Find<E8Control>("E8");
        Assert.Equal(EnemyState.idle, e8.enemyState);
        Assert.InRange(Until(() => e8.enemyState == EnemyState.run), 95, 101);
        Assert.True(e8.rb2d.velocity.y > 0);
        Until(() => e8.enemyState == EnemyState.idle);
        // Landing from the hop ends at y -1.2 to two decimals.
        Assert.Equal(-1.2f, e8.transform.position.y, 2);
    }

    [Fact]
    public void E9BouncesBelowItsLimitAndFlipsByItsVelocity()
    {
        Level();
        E9Control e9 = Find<E9Control>("E9");
        Until(() => e9.render.flipY);
        // E9 flips on Y only once it is falling faster than 0.9.
        Assert.True(e9.rb2d.velocity.y < -0.9f);
        Until(() => e9.rb2d.velocity.y > 0);
        // The upward bounce comes only after E9 has gone below y -0.9.
        Assert.True(e9.transform.position.y < -0.9f);
        Assert.False(e9.render.flipY);
    }
}
