/*
 * Each fact loads a level with Level, sends key and command strings through Host.Run, and asserts
 * position, velocity, state, score or the stored PlayerPrefs. The reports that Run returns are
 * searched for sound lines to tell whether an action fired. Cling and WaitForHit drive the player
 * into a wall hold or an enemy hit for the facts that need one. Velocity figures are traced from
 * the engine's gravity at a 0.02 s step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class PlayerTests
{
    [Fact]
    public void WalkingMovesThePlayerWithTheCameraLeadingInsideItsBounds()
    {
        PlayerControl player = Level();
        Host.Run("d 30");
        // Thirty steps to x 0.9 give 0.03 per step, so ten more steps reach 1.2.
        Assert.Equal(0.9f, player.transform.position.x, 3);
        Assert.Equal(player.transform.position.x + 0.5f, CameraControl.Instance.transform.position.x, 1);
        Host.Run("right 10");
        Assert.Equal(1.2f, player.transform.position.x, 3);
        // After 200 steps left, the camera stops at 0 and holds the player 3 to its left.
        Host.Run("left 200");
        Assert.Equal(0f, CameraControl.Instance.transform.position.x);
        Assert.Equal(Camera.main.transform.position.x - 3f, player.transform.position.x, 3);
        // The visible strip is measured from the camera, wherever the level starts it.
        Host.Start("Play 0");
        // After reloading, one step lets the camera follow to x 4, so the limit moves with it and
        // ten steps right reach 4.3.
        Teleport(4f);
        Engine.Step();
        Host.Run("d 10");
        Assert.Equal(4.3f, PlayerControl.Instance.transform.position.x, 3);
    }

    [Fact]
    public void AJumpAllowsOneMoreInTheAirAndNoThird()
    {
        PlayerControl player = Level();
        Assert.Contains("sound jump", Host.Run("space"));
        // 0.1962 is one step of gravity: 9.81 × gravityScale 1 × 0.02.
        Assert.Equal(3.5f - 0.1962f, player.Body().velocity.y, 3);
        Host.Run("wait 10");
        Assert.Contains("sound jump", Host.Run("jump"));
        // The air jump is 2.5/3 of the first, less the same one step of gravity.
        Assert.Equal(3.5f * 2.5f / 3 - 0.1962f, player.Body().velocity.y, 3);
        Host.Run("wait 10");
        float falling = player.Body().velocity.y;
        // A third press plays no sound, and only gravity changes the velocity.
        Assert.DoesNotContain("sound", Host.Run("space"));
        Assert.Equal(falling - 0.1962f, player.Body().velocity.y, 3);
    }

    /// <summary>
    /// Runs left 50 steps to the wall, then jumps while still holding left, and expects the clamp
    /// state.
    /// </summary>
    static PlayerControl Cling()
    {
        PlayerControl player = Level();
        Host.Run("a 50");
        Host.Run("a space 10");
        Assert.Equal(PlayerControl.PlayerState.clamp, player.playerState);
        return player;
    }

    [Fact]
    public void AWallIsClungToAndJumpedAwayFrom()
    {
        PlayerControl player = Cling();
        float y = player.transform.position.y;
        Host.Run("a 10");
        // Held against the wall, the player slides down while x stays at -1.8.
        Assert.True(player.transform.position.y < y);
        Assert.Equal(-1.8f, player.transform.position.x, 3);
        Host.Run("space");
        Assert.Equal(PlayerControl.PlayerState.jumpout, player.playerState);
        // Jumping off the left wall gives rightward velocity, and pressing right does not end
        // jumpout early.
        Assert.True(player.Body().velocity.x > 0);
        Host.Run("d 10");
        Assert.Equal(PlayerControl.PlayerState.jumpout, player.playerState);
        Host.Run("wait 20");
        Assert.Equal(PlayerControl.PlayerState.idle, player.playerState);
    }

    [Fact]
    public void InputAwayFromTheWallOrLeavingItLetsGo()
    {
        PlayerControl player = Cling();
        // A single press away from the wall lets go into run, and a hold left untouched for 40
        // steps ends in idle.
        Host.Run("d");
        Assert.Equal(PlayerControl.PlayerState.run, player.playerState);
        player = Cling();
        Host.Run("wait 40");
        Assert.Equal(PlayerControl.PlayerState.idle, player.playerState);
    }

    [Fact]
    public void ShotsAreThreeAtMostAndEndOnTheGroundOrOffScreen()
    {
        PlayerControl player = Level();
        Host.Run("f");
        Assert.NotNull(Find("Bullet(Clone)"));
        // Firing one of three shots hides the third bullet icon.
        Assert.False(Find("bullet 3").activeSelf);
        Host.Run("wait 80");
        Assert.Null(Find("Bullet(Clone)"));
        Host.Run("a 20");
        Host.Run("space");
        Host.Run("wait 10");
        Host.Run("f");
        // A shot fired in the air after a jump ends on the ground within 25 steps and leaves its
        // effect.
        Host.Run("wait 25");
        Assert.Null(Find("Bullet(Clone)"));
        Assert.NotNull(Find("BulletEffect(Clone)"));
        Host.Run("f");
        // After three shots the count is 0, and a fourth press plays no sound.
        Assert.Equal(0, player.countBl);
        Assert.DoesNotContain("sound", Host.Run("f"));
    }

    [Fact]
    public void ACoinAddsFiftyToTheScoreAndTheStoredTotal()
    {
        PlayerControl player = Level();
        // The stored total is seeded at 100, so the coin makes it 150; txtScore shows that total
        // in five digits and the popup shows the 50.
        PlayerPrefs.SetInt("Coin", 100);
        Host.Run("d 40");
        Assert.Null(Find("Coin"));
        Assert.Equal(50, player.Score);
        Assert.Equal(150, PlayerPrefs.GetInt("Coin"));
        Assert.Equal("00150", UIControl.Instance.txtScore.text);
        Assert.Equal("50", Find<Text>("TxtScore(Clone)").text);
    }

    [Fact]
    public void ABulletItemGivesOneBackAndIsTakenWhenFull()
    {
        PlayerControl player = Level();
        Host.Run("d 80");
        Assert.Null(Find("BulletItem"));
        Assert.Equal(3, player.countBl);
        player = Level();
        Host.Run("f");
        // With one shot spent, the item brings the count back to 3 and shows the third icon again.
        Host.Run("d 80");
        Assert.Equal(3, player.countBl);
        Assert.True(Find("bullet 3").activeSelf);
    }

    [Fact]
    public void TheCheckpointIsWhereThePlayerGoesBackInTheHitState()
    {
        PlayerControl player = Level();
        Host.Run("d 140");
        Assert.NotNull(Find("CheckpointText(Clone)"));
        // The checkpoint passed in 140 steps sends the player back to x 3.5 in the hit state.
        Host.Run("checkpoint");
        Assert.Equal(3.5f, player.transform.position.x, 3);
        Assert.InRange(CameraControl.Instance.transform.position.x, 3.5f, 4f);
        Assert.Equal(PlayerControl.PlayerState.hit, player.playerState);
        Assert.True(player.isHit);
    }

    /// <summary>
    /// Holds right for up to 100 steps until hp changes, and returns without asserting if no hit
    /// comes.
    /// </summary>
    static void WaitForHit(PlayerControl player)
    {
        int hp = player.hp;
        Engine.Hold(KeyCode.D);
        for (int i = 0; i < 100 && player.hp == hp; i++) Engine.Step();
        Engine.Release(KeyCode.D);
    }

    [Fact]
    public void ContactHurtsThenFlashesBeforeThePlayerCanBeHurtAgain()
    {
        PlayerControl player = Level();
        Teleport(7f);
        WaitForHit(player);
        Assert.Equal(2, player.hp);
        Assert.False(Find("hp 3").activeSelf);
        Assert.True(player.Body().velocity.x < 0);
        Assert.Equal("Hit", player.animator.currentState);
        Host.Run("wait 30");
        Assert.Equal(PlayerControl.PlayerState.idle, player.playerState);
        bool red = false;
        for (int i = 0; i < 10; i++, Engine.Step())
        {
            // The flash is caught by sampling ten steps of the "_Black" colour for red.
            red |= player.GetComponent<Renderer>().propertyBlock.GetColor(Shader.PropertyToID("_Black")).Equals(Color.red);
        }
        Assert.True(red);
        Host.Run("wait 60");
        // Counting the 30, 10 and 60 steps, the hit protection lasts past 100 steps and ends
        // before 110.
        Assert.True(player.isHit);
        Host.Run("wait 10");
        Assert.False(player.isHit);
        Assert.Equal(LayerMask.NameToLayer("player"), player.gameObject.layer);
    }

    [Fact]
    public void AStompKillsWithScoreAndTheBodyFallsAway()
    {
        PlayerControl player = Level();
        Teleport(7f);
        E1Control e1 = Find<E1Control>("E1");
        // Put 0.6 above E1, the player stomps it, scoring 100 and losing no hp.
        player.transform.position = e1.transform.position + new Vector3(0, 0.6f);
        Host.Run("wait 20");
        Assert.Equal(EnemyState.die, e1.enemyState);
        Assert.Equal(100, player.Score);
        Assert.Equal(3, player.hp);
        Assert.Contains("E1 removed", Host.Run("wait 60"));
    }

    [Fact]
    public void LosingTheLastHpOffersARevivalOnceThenGameOver()
    {
        PlayerControl player = Level();
        player.hp = 1;
        Teleport(7f);
        WaitForHit(player);
        // On the last hp the player is disabled and SaveMe is offered; after 30 steps the fade
        // reaches 0.6 alpha and game over is still hidden.
        Assert.False(player.gameObject.activeSelf);
        Assert.True(UIControl.Instance.SaveMe.activeSelf);
        Host.Run("wait 30");
        Assert.Equal(0.6f, UIControl.Instance.fade.color.a, 3);
        Assert.False(UIControl.Instance.GO.activeSelf);
        player = Level();
        player.hp = 1;
        // With Resucount 1, game over comes at once and no revival is offered.
        player.Resucount = 1;
        Teleport(7f);
        WaitForHit(player);
        Assert.True(UIControl.Instance.GO.activeSelf);
        Assert.False(UIControl.Instance.SaveMe.activeSelf);
    }

    [Fact]
    public void ABoxHitFromBelowBreaksAndKillsTheEnemyOnIt()
    {
        PlayerControl player = Level();
        Teleport(5.5f);
        // From 5.5 a jump breaks the box from below; the box and E2 on it score 120 together.
        string report = Host.Run("space") + Host.Run("wait 10");
        Assert.Null(Find("Box"));
        Assert.Equal(EnemyState.die, Find<E2Control>("E2").enemyState);
        Assert.Equal(120, player.Score);
        Assert.Contains("sound desbox", report);
        Assert.NotNull(Find("BoxEffect(Clone)"));
        Host.Run("wait 15");
        Assert.Null(Find("BoxEffect(Clone)"));
    }
}
