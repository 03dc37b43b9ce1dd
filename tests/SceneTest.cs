// What the tests share: each starts in a fresh folder (PlayerPrefs, Assets) with a cleared engine, and fails
// if a script's message threw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable {
	protected const float Frame = Scene.FrameTime;

	protected SceneTest() {
		Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
		Host.Reset();
	}

	public void Dispose() {
		Assert.Empty(Host.Errors);
	}

	// The menu's fades are done after 3.25 s; a tap then starts play, and the player's Start follows.
	protected static Scene Started() {
		Scene scene = new Scene();
		scene.Wait(4);
		scene.Press(180, 300);
		scene.Release();
		scene.Wait(0.1f);
		return scene;
	}

	protected static PlayerControl2D Player(Scene scene) {
		return scene.camera.player.GetComponent<PlayerControl2D>();
	}

	// Press at (180,300), drag by (dx,dy) pixels, release.
	protected static void Launch(Scene scene, float dx, float dy) {
		scene.Press(180, 300);
		scene.Move(180 + dx, 300 + dy);
		scene.Release();
	}

	protected static GameObject Gain(Scene scene, string name, Vector3 at) {
		GameObject gained = scene.map.GetComponent<EnemyPool>().Gain(name);
		gained.transform.position = at;
		return gained;
	}

	protected static List<GameObject> ActiveMap(Scene scene) {
		return Enumerable.Range(0, scene.map.transform.childCount).Select(i => scene.map.transform.GetChild(i).gameObject).Where(o => o.activeSelf).ToList();
	}

	protected static bool IsPointAt(GameObject o, float x, float y) {
		return o.name.StartsWith("Energy_FlyPoint") && Math.Abs(o.transform.position.x - x) < 0.01f && Math.Abs(o.transform.position.y - y) < 0.01f;
	}

	protected static float Alpha(GameObject o) {
		return o.GetComponent<Graphic>().color.a;
	}
}
