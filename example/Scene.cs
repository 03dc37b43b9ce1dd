// Plays Unity's part for the example and the tests: builds the scene that the scripts expect (art is blank
// placeholders), runs frames of 1/60 s, and feeds the mouse and the on-screen buttons.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
	public const float FrameTime = 1 / 60f;
	// Half the view of the portrait camera, in world units: one 11.34 band high, 360 × 640 pixels.
	const float ViewHeight = 5.67f, ViewWidth = ViewHeight * 360 / 640;

	public readonly CamerControl camera;
	public readonly gameStartBtn startMenu;
	public readonly GameEnd gameEnd;
	public readonly GamePause pause;
	public readonly PreViewManager preview;
	public readonly GameObject map;
	public readonly GameObject pointer;
	public float time;
	Vector3 mouse;
	bool held;

	public Scene() {
		Host.Reset();
		CamerControl.isGamePause = false;
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);

		GameObject eye = Make("Main Camera", null, "MainCamera");
		eye.transform.position = new Vector3(0, 0, -10);
		camera = eye.AddComponent<CamerControl>();
		camera.BGMSource = eye.AddComponent<AudioSource>();
		camera.BGMSource.Play();
		camera.BG_01 = Sprite("BG_01", null);
		camera.BG_02 = Sprite("BG_02", null);
		camera.BG_03 = Sprite("BG_03", null);
		camera.BG_04 = Sprite("BG_04", null);
		camera.BG_05 = map = Make("BG_05", null, "bg05");
		camera.BG_06 = Sprite("BG_06", null);

		EnemyPool pool = map.AddComponent<EnemyPool>();
		pool.Barrier_ShuZhi01 = Hazard("Barrier_ShuZhi01_0", prefabs);
		pool.Barrier_ShuZhi02 = Hazard("Barrier_ShuZhi02_0", prefabs);
		pool.Barrier_ShuZhi03 = Hazard("Barrier_ShuZhi03_0", prefabs);
		pool.Barrier_ShuZhi04 = Hazard("Barrier_ShuZhi04_0", prefabs);
		pool.Barrier_ShuZhi05 = Hazard("Barrier_ShuZhi05_0", prefabs);
		pool.Enemy_Bat = Watcher(Hazard("Enemy_Bat_0", prefabs));
		pool.Enemy_Maoqiu = Watcher(Hazard("Enemy_Maoqiu_0", prefabs));
		pool.Enemy_Mifeng = Hazard("Enemy_Mifeng_0", prefabs);
		pool.Enemy_Mifeng.AddComponent<Animator>();
		EnemysControl mover = pool.Enemy_Mifeng.AddComponent<EnemysControl>();
		mover.EnemyNumber = 1;
		mover.moveTimeCold = 3;
		mover.moveDis = 1;
		pool.Enemy_Spider = Watcher(Make("Enemy_Spider_0", prefabs, "Untagged"));
		Hazard("Spider", pool.Enemy_Spider).AddComponent<SpiderMove>();
		pool.Energy_FlyPoint = Point("Energy_FlyPoint_0", prefabs);
		pool.Energy_FlyPoint.AddComponent<CircleCollider2D>().isTrigger = true;

		BarriersManager barriers = map.AddComponent<BarriersManager>();
		barriers.MainCamer = eye;
		barriers._text = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Map.xml")));

		GameObject player = Make("Player", prefabs, "Player");
		PlayerControl2D control = player.AddComponent<PlayerControl2D>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Animator>();
		player.AddComponent<CircleCollider2D>();
		player.AddComponent<SpriteRenderer>();
		control.audioSource = player.AddComponent<AudioSource>();
		control.audioSource2 = player.AddComponent<AudioSource>();
		control.deadFx = Effect("deadFx", player, 1);
		control.FlyOutFx = Effect("FlyOutFx", player, 0.5f);
		control.flyPoint = Point("flyPoint", player);
		control.JumpClip = new AudioClip();
		control.DeadClip = new AudioClip();
		control.HoldClip = new AudioClip();
		control.GetPointClip = new AudioClip[8];
		for (int i = 0; i < 8; i++) {
			control.GetPointClip[i] = new AudioClip();
		}
		control.MaxPower = 800;
		control.HoldTimes = 2;
		control.combleCold = 3;
		camera.perMakePlayer = player;

		pointer = Sprite("Pointer", null);
		pointer.tag = "Pointer";
		pointer.transform.position = new Vector3(-10, -10, 0);
		GameObject stuff = Make("gameStuff", null, "gameStuff");
		stuff.SetActive(false);
		GameObject scoreBar = Ui<Image>("Score_bg", null, 1);
		scoreBar.tag = "BgScore";
		scoreBar.SetActive(false);
		Ui<Text>("Score", scoreBar, 1).AddComponent<UpdateScore>();
		camera.BgScores = scoreBar;

		GameObject menu = Make("StartMenu", null, "Untagged");
		startMenu = menu.AddComponent<gameStartBtn>();
		startMenu.gameStartUI = menu;
		startMenu.Bg = Ui<RawImage>("Bg", menu, 0);
		startMenu.Titles = Ui<Image>("Titles", menu, 0);
		startMenu.InfoWord = Ui<Image>("InfoWord", menu, 0);
		startMenu.gameStuff = stuff;
		startMenu.Score_bg = scoreBar;
		startMenu.cameraConrol = camera;

		GameObject pauseButton = Ui<Image>("btn_pause", null, 0);
		gameEnd = Make("GameOver", null, "Untagged").AddComponent<GameEnd>();
		gameEnd.Buttonband = Ui<Image>("Buttonband", gameEnd.gameObject, 0);
		gameEnd.Bg = Ui<RawImage>("Bg", gameEnd.Buttonband, 0);
		gameEnd.gameover = Ui<Image>("gameover", gameEnd.Buttonband, 0);
		gameEnd.sc = Ui<Image>("sc", gameEnd.Buttonband, 0);
		gameEnd.hsc = Ui<Image>("hsc", gameEnd.Buttonband, 0);
		gameEnd.Text_Score = Ui<Text>("Text_Score", gameEnd.Buttonband, 0);
		gameEnd.Text_HighScore = Ui<Text>("Text_HighScore", gameEnd.Buttonband, 0);
		gameEnd.btn_music_on = Ui<Image>("btn_music_on", gameEnd.Buttonband, 0);
		gameEnd.btn_music_off = Ui<Image>("btn_music_off", gameEnd.Buttonband, 0);
		gameEnd.btn_share = Ui<Image>("btn_share", gameEnd.Buttonband, 0);
		gameEnd.btn_restart = Ui<Image>("btn_restart", gameEnd.Buttonband, 0);
		gameEnd.btn_pause = pauseButton;

		pause = Make("Pause", null, "Untagged").AddComponent<GamePause>();
		pause.Pauseband = Ui<Image>("Pauseband", pause.gameObject, 0);
		pause.btn_music_on = Ui<Image>("btn_music_on", pause.Pauseband, 0);
		pause.btn_music_off = Ui<Image>("btn_music_off", pause.Pauseband, 0);
		pause.btn_share = Ui<Image>("btn_share", pause.Pauseband, 0);
		pause.btn_restart = Ui<Image>("btn_restart", pause.Pauseband, 0);
		pause.btn_continue = Ui<Image>("btn_continue", pause.Pauseband, 0);
		pause.btn_pause = pauseButton;

		preview = Make("PreView", null, "Untagged").AddComponent<PreViewManager>();
		preview.Sprite01 = Sprite("Sprite01", prefabs);
		preview.Sprite02 = Sprite("Sprite02", prefabs);
		preview.Sprite03 = Sprite("Sprite03", prefabs);
		preview.Sprite04 = Sprite("Sprite04", prefabs);
		preview.Sprite05 = Sprite("Sprite05", prefabs);
		preview.MainCamera = eye;
	}

	public void Wait(float seconds) {
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) {
			Frame();
		}
	}

	public void Press(float x, float y) { Mouse(new Vector3(x, y, 0), true); }
	public void Move(float x, float y) { Mouse(new Vector3(x, y, 0), held); }
	public void Release() { Mouse(mouse, false); }

	// What the button's onClick calls; false for a name that no button has.
	public bool Click(string button) {
		switch (button) {
		case "pause": pause.SetPause(); break;
		case "continue": pause.SetContinue(); break;
		case "restart":
			if (pause.isPause) {
				pause.ReStartGame();
			}
			else {
				camera.RestartTheGame();
			}
			break;
		case "music-off": camera.TrunOffMusic(); break;
		case "music-on": camera.TrunOnMusic(); break;
		case "share": gameEnd.Share(); break;
		case "start": startMenu.StartTheGame(); break;
		default: return false;
		}
		Frame();
		return true;
	}

	public string Status() {
		string state = !startMenu.isGaming ? "menu" : pause.isPause ? "pause" : GameEnd.isEnd ? "over" : "play";
		GameObject player = camera.player;
		int combo = player ? player.GetComponent<PlayerControl2D>().combleNumber : 0;
		return "t=" + time.ToString("0.00") + " state=" + state + " score=" + DataManager.GetInstance().score + " best=" + PlayerPrefs.GetInt("highscore")
			+ " combo=" + combo + " camera=" + At(camera.gameObject) + " player=" + (player ? At(player) : "none") + " music=" + (camera.BGMSource.mute ? "off" : "on");
	}

	// The map objects and the player within the camera's view.
	public List<string> Look() {
		List<GameObject> shown = new List<GameObject>();
		for (int i = 0; i < map.transform.childCount; i++) {
			shown.Add(map.transform.GetChild(i).gameObject);
		}
		shown.Add(camera.player);
		List<string> seen = new List<string>();
		Vector3 eye = camera.transform.position;
		foreach (GameObject go in shown) {
			if (go && go.activeInHierarchy && Math.Abs(go.transform.position.x - eye.x) <= ViewWidth && Math.Abs(go.transform.position.y - eye.y) <= ViewHeight) {
				seen.Add(go.name + " " + At(go));
			}
		}
		return seen;
	}

	void Mouse(Vector3 position, bool buttonHeld) {
		mouse = position;
		held = buttonHeld;
		Host.Mouse(position, buttonHeld);
		Frame();
	}

	void Frame() {
		Host.Frame(FrameTime);
		time += FrameTime;
	}

	static string At(GameObject go) {
		return go.transform.position.x.ToString("0.00") + "," + go.transform.position.y.ToString("0.00");
	}

	static GameObject Make(string name, GameObject parent, string tag) {
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) {
			go.transform.SetParent(parent.transform);
		}
		return go;
	}

	static GameObject Sprite(string name, GameObject parent) {
		GameObject go = Make(name, parent, "Untagged");
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	static GameObject Ui<T>(string name, GameObject parent, float alpha) where T : Graphic {
		GameObject go = Make(name, parent, "Untagged");
		go.AddComponent<T>().color = new Color(1, 1, 1, alpha);
		return go;
	}

	static GameObject Effect(string name, GameObject parent, float duration) {
		GameObject go = Make(name, parent, "Untagged");
		go.AddComponent<ParticleSystem>().duration = duration;
		return go;
	}

	// A barrier or enemy: it kills on contact.
	static GameObject Hazard(string name, GameObject parent) {
		GameObject go = Sprite(name, parent);
		go.tag = "Enemy";
		CircleCollider2D collider = go.AddComponent<CircleCollider2D>();
		collider.isTrigger = true;
		collider.radius = 0.4f;
		return go;
	}

	// An enemy that only blinks its "Eyes1" child.
	static GameObject Watcher(GameObject go) {
		go.AddComponent<EnemysControl>();
		Make("Eyes1", go, "Untagged").AddComponent<Animator>();
		return go;
	}

	static GameObject Point(string name, GameObject parent) {
		GameObject go = Sprite(name, parent);
		FlyPoint point = go.AddComponent<FlyPoint>();
		point.minCircle = Sprite("minCircle", go);
		point.outCircle = Sprite("outCircle", go);
		point.HoldFX = Effect("HoldFX", go, 1);
		point.explore = Effect("explore", go, 0.5f);
		point.explore.AddComponent<ExploreFX>();
		return go;
	}
}
