/*
 * Drives the game-over overlay from the static isEnd flag, which OnEnable clears and setEnd
 * raises. Update polls the flag every frame. While it is set, ShowEndLayer sets isGameStart false
 * on the main camera's CamerControl, writes the score and stored high score, fades the overlay in
 * and fades the pause button out. While it is clear, HideEndLayer fades the overlay out and the
 * pause button back in. Every fade is a per-frame alpha step scaled by Time.deltaTime. Share puts
 * the current score into a message for EasySDK.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEnd : MonoBehaviour {

	public GameObject Buttonband;
	
	public GameObject Bg;
	public GameObject gameover;
	public GameObject sc;
	public GameObject hsc;
	public GameObject Text_Score;
	public GameObject Text_HighScore;

	public GameObject btn_music_on;
	public GameObject btn_music_off;
	public GameObject btn_share;
	public GameObject btn_restart;
	public GameObject btn_pause;

	private PlayerControl2D player;
	
	/// <summary>
	/// Static, so every GameEnd instance reads the same flag, and enabling any instance resets it
	/// to false.
	/// </summary>
	public static bool isEnd;
	public bool ismusic;

	// Use this for initialization
	void OnEnable(){
		isEnd = false;
		ismusic = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Buttonband is reactivated here each frame because HideEndLayer deactivates it once its
		// fade-out finishes.
		if(isEnd){
			
			Buttonband.SetActive(true);
			ShowEndLayer();
		}else{
			// The pause button is reactivated each frame here because ShowEndLayer deactivates it
			// after fading it out.
			btn_pause.SetActive(true);
			HideEndLayer();
		}
	}

	public void ShowEndLayer(){

		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamerControl>().isGameStart = false;

		// This runs on every frame of the end state, so the score text and the high-score check
		// repeat each frame.
		setScore( DataManager.GetInstance().score );

		// FindGameObjectWithTag only finds active objects, so once the first frame deactivates
		// this object the lookup returns null and the step is skipped.
		if(GameObject.FindGameObjectWithTag("BgScore")!= null){
			GameObject.FindGameObjectWithTag("BgScore").SetActive(false);
		}


		// Bg alpha gates every fade-in step, so all overlay elements rise together at 1 per second
		// and stop once Bg reaches 1. Starting from alpha 0 at 60 frames per second, this takes
		// about 60 frames.
		if(Bg.GetComponent<RawImage>().color.a < 1){
			Bg.GetComponent<RawImage>().color = new Color(Bg.GetComponent<RawImage>().color.r, Bg.GetComponent<RawImage>().color.g, Bg.GetComponent<RawImage>().color.b, Bg.GetComponent<RawImage>().color.a +1 * Time.deltaTime);
			
			gameover.GetComponent<Image>().color = new Color(gameover.GetComponent<Image>().color.r, gameover.GetComponent<Image>().color.g, gameover.GetComponent<Image>().color.b, gameover.GetComponent<Image>().color.a +1 * Time.deltaTime);
			sc.GetComponent<Image>().color = new Color(sc.GetComponent<Image>().color.r, sc.GetComponent<Image>().color.g, sc.GetComponent<Image>().color.b, sc.GetComponent<Image>().color.a +1 * Time.deltaTime);
			hsc.GetComponent<Image>().color = new Color(hsc.GetComponent<Image>().color.r, hsc.GetComponent<Image>().color.g, hsc.GetComponent<Image>().color.b, hsc.GetComponent<Image>().color.a +1 * Time.deltaTime);
			
			Text_Score.GetComponent<Text>().color = new Color(Text_Score.GetComponent<Text>().color.r, Text_Score.GetComponent<Text>().color.g, Text_Score.GetComponent<Text>().color.b, Text_Score.GetComponent<Text>().color.a +1 * Time.deltaTime);
			Text_HighScore.GetComponent<Text>().color = new Color(Text_HighScore.GetComponent<Text>().color.r, Text_HighScore.GetComponent<Text>().color.g, Text_HighScore.GetComponent<Text>().color.b, Text_HighScore.GetComponent<Text>().color.a +1 * Time.deltaTime);


				// Picks which music button is shown; OnEnable sets ismusic to true.
				if(ismusic){
			
					btn_music_on.SetActive(true);
					btn_music_off.SetActive(false);
				}else{
				
					btn_music_on.SetActive(false);
					btn_music_off.SetActive(true);
				}



			
			Buttonband.GetComponent<Image>().color = new Color(Buttonband.GetComponent<Image>().color.r, Buttonband.GetComponent<Image>().color.g, Buttonband.GetComponent<Image>().color.b, Buttonband.GetComponent<Image>().color.a + 1* Time.deltaTime);


			btn_music_on.GetComponent<Image>().color = new Color(btn_music_on.GetComponent<Image>().color.r, btn_music_on.GetComponent<Image>().color.g, btn_music_on.GetComponent<Image>().color.b, btn_music_on.GetComponent<Image>().color.a + 1* Time.deltaTime);
			btn_music_off.GetComponent<Image>().color = new Color(btn_music_off.GetComponent<Image>().color.r, btn_music_off.GetComponent<Image>().color.g, btn_music_off.GetComponent<Image>().color.b, btn_music_off.GetComponent<Image>().color.a + 1* Time.deltaTime);
			btn_share.GetComponent<Image>().color = new Color(btn_share.GetComponent<Image>().color.r, btn_share.GetComponent<Image>().color.g, btn_share.GetComponent<Image>().color.b, btn_share.GetComponent<Image>().color.a + 1* Time.deltaTime);
			btn_restart.GetComponent<Image>().color = new Color(btn_restart.GetComponent<Image>().color.r, btn_restart.GetComponent<Image>().color.g, btn_restart.GetComponent<Image>().color.b, btn_restart.GetComponent<Image>().color.a + 1* Time.deltaTime);

		}

		// The pause button loses alpha at 2 per second and is deactivated once its alpha drops
		// below 0.
		if(btn_pause.GetComponent<Image>().color.a >= 0){
			btn_pause.GetComponent<Image>().color = new Color(btn_pause.GetComponent<Image>().color.r, btn_pause.GetComponent<Image>().color.g, btn_pause.GetComponent<Image>().color.b, btn_pause.GetComponent<Image>().color.a -2* Time.deltaTime);
		}else{
			btn_pause.SetActive(false);
		}
		

	}
	
	
	public void HideEndLayer(){
		// The overlay fades at 0.8 per second while Bg alpha is at least 0, so the last step
		// leaves it just below zero. From 1 this takes about 1.25 seconds, after which Buttonband
		// is deactivated.
		if(Bg.GetComponent<RawImage>().color.a >= 0){
			Bg.GetComponent<RawImage>().color = new Color(Bg.GetComponent<RawImage>().color.r, Bg.GetComponent<RawImage>().color.g, Bg.GetComponent<RawImage>().color.b, Bg.GetComponent<RawImage>().color.a -0.8f * Time.deltaTime);
			
			gameover.GetComponent<Image>().color = new Color(gameover.GetComponent<Image>().color.r, gameover.GetComponent<Image>().color.g, gameover.GetComponent<Image>().color.b, gameover.GetComponent<Image>().color.a -0.8f * Time.deltaTime);
			sc.GetComponent<Image>().color = new Color(sc.GetComponent<Image>().color.r, sc.GetComponent<Image>().color.g, sc.GetComponent<Image>().color.b, sc.GetComponent<Image>().color.a -0.8f * Time.deltaTime);
			hsc.GetComponent<Image>().color = new Color(hsc.GetComponent<Image>().color.r, hsc.GetComponent<Image>().color.g, hsc.GetComponent<Image>().color.b, hsc.GetComponent<Image>().color.a -0.8f * Time.deltaTime);
			
			Text_Score.GetComponent<Text>().color = new Color(Text_Score.GetComponent<Text>().color.r, Text_Score.GetComponent<Text>().color.g, Text_Score.GetComponent<Text>().color.b, Text_Score.GetComponent<Text>().color.a -0.8f * Time.deltaTime);
			Text_HighScore.GetComponent<Text>().color = new Color(Text_HighScore.GetComponent<Text>().color.r, Text_HighScore.GetComponent<Text>().color.g, Text_HighScore.GetComponent<Text>().color.b, Text_HighScore.GetComponent<Text>().color.a -0.8f * Time.deltaTime);
			
			
			Buttonband.GetComponent<Image>().color = new Color(Buttonband.GetComponent<Image>().color.r, Buttonband.GetComponent<Image>().color.g, Buttonband.GetComponent<Image>().color.b, Buttonband.GetComponent<Image>().color.a -0.8f * Time.deltaTime);
			

			btn_music_on.GetComponent<Image>().color = new Color(btn_music_on.GetComponent<Image>().color.r, btn_music_on.GetComponent<Image>().color.g, btn_music_on.GetComponent<Image>().color.b, btn_music_on.GetComponent<Image>().color.a -0.8f * Time.deltaTime);
			btn_music_off.GetComponent<Image>().color = new Color(btn_music_off.GetComponent<Image>().color.r, btn_music_off.GetComponent<Image>().color.g, btn_music_off.GetComponent<Image>().color.b, btn_music_off.GetComponent<Image>().color.a -0.8f * Time.deltaTime);
			btn_share.GetComponent<Image>().color = new Color(btn_share.GetComponent<Image>().color.r, btn_share.GetComponent<Image>().color.g, btn_share.GetComponent<Image>().color.b, btn_share.GetComponent<Image>().color.a -0.8f * Time.deltaTime);
			btn_restart.GetComponent<Image>().color = new Color(btn_restart.GetComponent<Image>().color.r, btn_restart.GetComponent<Image>().color.g, btn_restart.GetComponent<Image>().color.b, btn_restart.GetComponent<Image>().color.a -0.8f * Time.deltaTime);
		}else{
			Buttonband.SetActive(false);
		}
		
		
		// The pause button regains alpha at 0.5 per second until it passes 1, so from 0 this takes
		// about 2 seconds.
		if(btn_pause.GetComponent<Image>().color.a <= 1){
			btn_pause.GetComponent<Image>().color = new Color(btn_pause.GetComponent<Image>().color.r, btn_pause.GetComponent<Image>().color.g, btn_pause.GetComponent<Image>().color.b, btn_pause.GetComponent<Image>().color.a +0.5f* Time.deltaTime);
		}
		
		
		
	}

	public void setEnd(){
		isEnd = true;
	}
	
	void setScore(int score){
		Text_Score.GetComponent<Text>().text = score.ToString();
		
		// GetInt returns 0 when no high score is stored yet. With a score of 12 and a stored 9, 12
		// is saved and shown; with a stored 15, 15 is shown.
		int Hscore = PlayerPrefs.GetInt("highscore");
		if(score > Hscore){
			PlayerPrefs.SetInt("highscore", score);
			Hscore = score;
		}
		Text_HighScore.GetComponent<Text>().text = Hscore.ToString();
	}

	public void Share(){

		// The current score from DataManager is joined into the message passed to
		// EasySDK.CallShare.
		int s = DataManager.GetInstance().score;

		EasySDK.CallShare("我已经帮助小精灵到达" + s + "，看你能帮它到哪里？");
	}

}
