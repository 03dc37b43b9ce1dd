// Jobs 1 to 4, 12 and 13: the menu, a new game, the camera, the music, the pause and the score.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest {
	[Fact]
	public void TheMenuFadesInAndATapAfterTheFadesStartsPlay() {
		Scene scene = new Scene();
		// One second in, the backdrop is partway faded in and the titles have not begun, so this
		// tap does not start play.
		scene.Wait(1);
		Assert.InRange(Alpha(scene.startMenu.Bg), 0.7f, 0.9f);
		Assert.Equal(0, Alpha(scene.startMenu.Titles));
		scene.Press(180, 300);
		scene.Release();
		Assert.False(scene.startMenu.isGaming);
		// By 4 s the fades, done at 3.25 s, are over, and the prompt keeps changing its alpha, so
		// two reads 0.3 s apart differ.
		scene.Wait(3);
		Assert.True(Alpha(scene.startMenu.Titles) >= 1);
		float prompt = Alpha(scene.startMenu.InfoWord);
		scene.Wait(0.3f);
		Assert.NotEqual(prompt, Alpha(scene.startMenu.InfoWord));

		// The same tap now starts play and spawns a player, and the menu hides itself about a
		// second later.
		scene.Press(180, 300);
		scene.Release();
		Assert.True(scene.startMenu.isGaming && scene.startMenu.Score_bg.activeSelf && scene.startMenu.gameStuff.activeSelf);
		Assert.True(scene.camera.player);
		scene.Wait(1.1f);
		Assert.False(scene.startMenu.gameObject.activeSelf);
	}

	[Fact]
	public void TheStartButtonStartsPlayWithoutASpawnOnceTheFadesAreDone() {
		Scene scene = new Scene();
		// Before the fades end the start button does nothing; after them it starts play but,
		// unlike a tap, spawns no player.
		scene.Click("start");
		Assert.False(scene.startMenu.isGaming);
		scene.Wait(4);
		scene.Click("start");
		Assert.True(scene.startMenu.isGaming && scene.startMenu.gameStuff.activeSelf);
		Assert.True(scene.camera.player == null);
	}

	[Fact]
	public void ANewGameSpawnsThePlayerAndRebuildsTheMapAgainAfterAGameOver() {
		Scene scene = Started();
		// The first player sits under the game objects at (0, -3) in its sitting state, with a
		// point waiting at the origin.
		GameObject first = scene.camera.player;
		Assert.Same(scene.startMenu.gameStuff.transform, first.transform.parent);
		Assert.Equal(new Vector3(0, -3, 0), first.transform.position);
		Assert.True(first.GetComponent<Animator>().GetBool("isSit"));
		GameObject point = ActiveMap(scene).Find(o => IsPointAt(o, 0, 0));
		Assert.NotNull(point);

		// A bat on the player ends the run within 1.5 s; the score is set to 4 so the restart can
		// be seen to zero it.
		Gain(scene, "Enemy_Bat", first.transform.position);
		scene.Wait(1.5f);
		Assert.True(GameEnd.isEnd);
		DataManager.GetInstance().score = 4;
		scene.Click("restart");
		Assert.True(scene.camera.player && scene.camera.player != first);
		Assert.Equal(0, DataManager.GetInstance().score);
		Assert.False(GameEnd.isEnd);
		// The old point is destroyed and a new one stands at the origin, so the map was built
		// again.
		Assert.True(point == null);
		Assert.Contains(ActiveMap(scene), o => IsPointAt(o, 0, 0));
	}

	[Fact]
	public void TheCameraFollowsThePlayerUpwardWithinTheSidesAndTheLayersMoveAtTheirOwnRates() {
		Scene scene = Started();
		Transform player = scene.camera.player.transform;
		// At x 3.5 the player is past the side limit, so the camera stops at x 0.8 while its y
		// follows to 20.
		player.position = new Vector3(3.5f, 20, 0);
		scene.Wait(Frame);
		Assert.Equal(new Vector3(0.8f, 20, -10), scene.camera.transform.position);
		// Each layer moves at its own rate: BG_01 fully with the camera, BG_02 at 0.72 for the
		// camera's 0.8 across, and BG_03 at 16 for its 20.
		Assert.Equal(20, scene.camera.BG_01.transform.position.y);
		Assert.Equal(0.72, scene.camera.BG_02.transform.position.x, 3);
		Assert.Equal(16, scene.camera.BG_03.transform.position.y, 3);
		Assert.Equal(15.34, scene.camera.BG_04.transform.position.y, 3);
		Assert.Equal(-0.4, scene.camera.BG_06.transform.position.y, 3);

		player.position = new Vector3(-0.5f, 10, 0);
		scene.Wait(Frame);
		// With the player at y 10, the camera moves across to x -0.5 but keeps y 20.
		Assert.Equal(new Vector3(-0.5f, 20, -10), scene.camera.transform.position);
	}

	[Fact]
	public void MusicMutesAndUnmutesWithThePlayersSounds() {
		Scene scene = Started();
		PlayerControl2D player = Player(scene);
		scene.Click("music-off");
		Assert.True(scene.camera.BGMSource.mute && player.audioSource.mute && player.audioSource2.mute);
		scene.Click("music-on");
		Assert.False(scene.camera.BGMSource.mute || player.audioSource.mute || player.audioSource2.mute);
	}

	[Fact]
	public void PauseStopsTimeAndPlayContinueResumesAndRestartEndsTheRun() {
		Scene scene = Started();
		PlayerControl2D player = Player(scene);
		// The 100-pixel drag launches the player first, so the pause can be seen to freeze a
		// moving body and continue to free it.
		Launch(scene, 0, -100);
		scene.Click("pause");
		Vector3 at = player.transform.position;
		scene.Wait(0.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(CamerControl.isGamePause && scene.pause.Pauseband.activeSelf);
		Assert.True(Alpha(scene.pause.Pauseband) > 0.4f);
		Assert.Equal(at, player.transform.position);

		scene.Click("continue");
		scene.Wait(0.1f);
		Assert.False(CamerControl.isGamePause);
		Assert.NotEqual(at, player.transform.position);

		scene.Click("pause");
		// Restart from the pause menu ends the run and destroys the player; the game-over restart
		// then spawns a new one.
		scene.Click("restart");
		scene.Wait(0.1f);
		Assert.True(GameEnd.isEnd && player == null);
		scene.Click("restart");
		Assert.True(scene.camera.player);
	}

	[Fact]
	public void TheScoreTextFollowsTheScore() {
		Scene scene = Started();
		DataManager.GetInstance().score = 12;
		scene.Wait(Frame);
		Assert.Equal("12", scene.camera.BgScores.transform.FindChild("Score").GetComponent<Text>().text);
	}
}
