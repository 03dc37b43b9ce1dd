// Jobs 8 to 11: the launch, catching a point, death and game over, and share.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : SceneTest {
	[Fact]
	public void ADragAndReleaseLaunchesAlongPressMinusPointerOnceAPointIsHeld() {
		Scene scene = Started();
		PlayerControl2D player = Player(scene);
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		scene.Press(180, 300);
		// Pressing zeroes the body's gravity while it is held.
		Assert.Equal(0, body.gravityScale);
		scene.Move(150, 260);
		Assert.Equal(player.transform.position, scene.pointer.transform.position);
		// The pointer sits on the player; 143.13° is 90 plus 53.13°, the angle of press minus
		// pointer, (30,40).
		Assert.Equal(143.13, scene.pointer.transform.rotation.eulerAngles.z, 2);
		scene.Release();
		// Release pushes at 0.04 per pixel of (30,40), giving (1.2,1.6), and gravity returns.
		Assert.Equal(1.2, body.velocity.x, 3);
		Assert.Equal(1.6, body.velocity.y, 3);
		Assert.Equal(1, body.gravityScale);

		// A second drag in flight, with no point held, changes neither velocity nor gravity.
		Launch(scene, 0, -200);
		Assert.Equal(1.2, body.velocity.x, 3);
		Assert.Equal(1, body.gravityScale);

		// A landing point without a FlyPoint is held and left like one with it.
		player.setFlyPoint(new GameObject("Rock"));
		// The 200-pixel drag gives an upward push of 8, well above 5.
		Launch(scene, 0, -200);
		Assert.False(player.CanJump);
		Assert.True(body.velocity.y > 5);
	}

	[Fact]
	public void NoDragGivesNoPushAndPowerStopsAtMaxPower() {
		Scene scene = Started();
		PlayerControl2D player = Player(scene);
		// A release with no drag still uses up the jump but adds no velocity.
		Launch(scene, 0, 0);
		Assert.False(player.CanJump);
		Assert.Equal(new Vector2(0, 0), player.GetComponent<Rigidbody2D>().velocity);

		scene = Started();
		player = Player(scene);
		scene.Press(180, 300);
		// A 1000-pixel drag would be 40 at 0.04 per pixel; power stops at 16, and the pointer's
		// stretch stops at 2.
		scene.Move(180, -700);
		Assert.Equal(new Vector3(0.5f, 2, 1), scene.pointer.transform.localScale);
		scene.Release();
		Assert.Equal(16, player.GetComponent<Rigidbody2D>().velocity.y, 3);
	}

	[Fact]
	public void PressesInThePauseCornerOrWhilePausedDoNothing() {
		Scene scene = Started();
		PlayerControl2D player = Player(scene);
		// (60,580) is in the pause corner, so the player does not enter its hold state.
		scene.Press(60, 580);
		Assert.False(player.GetComponent<Animator>().GetBool("isHold"));
		scene.Release();
		scene.Click("pause");
		// While the game is paused the whole drag is ignored, so after continue the jump is still
		// open and the player is unmoved at its start.
		Launch(scene, 0, -200);
		scene.Click("continue");
		Assert.True(player.CanJump);
		Assert.Equal(new Vector3(0, -3, 0), player.transform.position);
	}

	[Fact]
	public void HoldingPastHoldTimesLaunchesByItself() {
		Scene scene = Started();
		PlayerControl2D player = Player(scene);
		scene.Press(180, 300);
		scene.Move(180, 200);
		// After 1.9 s of holding nothing has launched; by 2.1 s the hold has launched the player
		// upward along the drag.
		scene.Wait(1.9f);
		Assert.True(player.CanJump);
		scene.Wait(0.2f);
		Assert.False(player.CanJump);
		Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 0);
	}

	[Fact]
	public void ALaunchStraightUpCatchesThePointAboveTheStartWhichCirclesUntilTheNextRelease() {
		Scene scene = Started();
		PlayerControl2D player = Player(scene);
		// Straight up from (0,-3), the player meets the point at the origin: score and combo
		// become 1, and clip 1 plays.
		Launch(scene, 0, -200);
		scene.Wait(0.5f);
		Assert.Equal(1, DataManager.GetInstance().score);
		Assert.Equal(1, player.combleNumber);
		Assert.Same(player.GetPointClip[1], player.audioSource2.clip);
		FlyPoint point = player.flyPoint.GetComponent<FlyPoint>();
		Assert.Same(player.transform, point.transform.parent);
		// The caught point is a child of the player, circling it at radius 0.5.
		Vector3 round = point.transform.localPosition;
		Assert.Equal(0.5, Math.Sqrt(round.x * round.x + round.y * round.y), 3);
		scene.Wait(0.1f);
		Assert.NotEqual(round, point.transform.localPosition);

		// The catch effect is left unparented at the origin, where the point was caught, and is
		// gone within 0.5 s.
		GameObject effect = point.explore;
		Assert.Null(effect.transform.parent);
		Assert.Equal(new Vector3(0, 0, 0), effect.transform.position);
		scene.Wait(0.5f);
		Assert.True(effect == null);

		// The next press moves the outer circle onto the player; after release the point is
		// destroyed within a frame, and 3 s later the combo is back to 0.
		scene.Press(180, 300);
		Assert.Same(player.transform, point.outCircle.transform.parent);
		scene.Release();
		scene.Wait(Frame);
		Assert.True(point == null && player.flyPoint == null);
		scene.Wait(3);
		Assert.Equal(0, player.combleNumber);
	}

	[Fact]
	public void TheComboSoundStopsAtTheEighthClip() {
		Scene scene = Started();
		PlayerControl2D player = Player(scene);
		// From a combo of 8 the catch makes 9, but the clip index stops at 7.
		player.combleNumber = 8;
		Launch(scene, 0, -200);
		scene.Wait(0.5f);
		Assert.Equal(9, player.combleNumber);
		Assert.Same(player.GetPointClip[7], player.audioSource2.clip);
	}

	[Fact]
	public void AnEnemyKillsThePlayerAndTheGameOverLayerShowsTheScoreAndTheLastingBest() {
		Scene scene = Started();
		PlayerControl2D player = Player(scene);
		// The stored best is 5 and the score 7, so the game-over layer must raise the best.
		PlayerPrefs.SetInt("highscore", 5);
		DataManager.GetInstance().score = 7;
		Gain(scene, "Enemy_Bat", player.transform.position);
		scene.Wait(Frame);
		Assert.True(player.isDead);
		Assert.Same(player.DeadClip, player.audioSource.clip);
		Assert.Null(player.GetComponent<SpriteRenderer>());
		Assert.False(player.GetComponent<CircleCollider2D>().enabled);
		// A dead player cannot launch and stays at its start.
		Launch(scene, 0, -200);
		Assert.Equal(new Vector3(0, -3, 0), player.transform.position);

		scene.Wait(1.5f);
		Assert.True(GameEnd.isEnd && player == null);
		Assert.Equal("7", scene.gameEnd.Text_Score.GetComponent<Text>().text);
		Assert.Equal("7", scene.gameEnd.Text_HighScore.GetComponent<Text>().text);
		Assert.True(Alpha(scene.gameEnd.Bg) > 0.4f);
		scene.Wait(1);
		Assert.False(scene.gameEnd.btn_pause.activeSelf);
		// A new scene's status reports best=7, so the raised best was saved.
		Assert.Contains("best=7", new Scene().Status());
	}

	[Fact]
	public void TheBestScoreIsRaisedOnlyWhenBeaten() {
		Scene scene = Started();
		PlayerPrefs.SetInt("highscore", 9);
		DataManager.GetInstance().score = 7;
		Gain(scene, "Enemy_Bat", Player(scene).transform.position);
		scene.Wait(1.5f);
		// A best of 9 beats the score of 7, so it is shown and stored unchanged.
		Assert.Equal("9", scene.gameEnd.Text_HighScore.GetComponent<Text>().text);
		Assert.Equal(9, PlayerPrefs.GetInt("highscore"));

		scene.Click("restart");
		scene.Wait(1.5f);
		Assert.False(scene.gameEnd.Buttonband.activeSelf);
	}

	[Fact]
	public void ShareSendsTheMessageWithTheScore() {
		Scene scene = Started();
		DataManager.GetInstance().score = 3;
		// Console.Out is captured to read the shared message, which holds the score 3, and it is
		// put back in finally.
		TextWriter console = Console.Out;
		StringWriter shared = new StringWriter();
		Console.SetOut(shared);
		try {
			scene.Click("share");
		}
		finally {
			Console.SetOut(console);
		}
		Assert.Equal("share: 我已经帮助小精灵到达3，看你能帮它到哪里？", shared.ToString().Trim());
	}
}
