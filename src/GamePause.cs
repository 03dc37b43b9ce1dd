/*
 * Fades an in-game pause overlay in and out and switches the game between paused and running.
 * Buttons call SetPause, SetContinue and ReStartGame, which set isPause, the static
 * CamerControl.isGamePause flag and Time.timeScale. Update then reads isPause every frame and
 * moves the overlay alpha one step toward shown or hidden. Fade steps are measured in real time
 * against LastFrameRealTime, because scaled time stops while timeScale is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePause : MonoBehaviour {
	public GameObject Pauseband;

	public GameObject btn_music_on;
	public GameObject btn_music_off;
	public GameObject btn_share;
	public GameObject btn_restart;
	public GameObject btn_continue;

	public GameObject btn_pause;

	/// <summary>
	/// Update reads this every frame to choose between fading the overlay in or out. In this class
	/// only SetPause sets it true.
	/// </summary>
	public bool isPause;
	/// <summary>
	/// Chooses which of the two music buttons ShowPauseLayer activates.
	/// </summary>
	public bool ismusic;


	/// <summary>
	/// Real-time stamp of the last frame that fade steps are measured from, taken at the end of
	/// each Update and by SetPause, SetContinue and ReStartGame.
	/// </summary>
	private float LastFrameRealTime;

	// Use this for initialization
	void Start () {
		isPause = false;
		ismusic = true;
	}
	
	// Update is called once per frame
	void Update () {
		// The band is activated again on every paused frame because HidePauseLayer deactivates it
		// once its fade-out has finished.
		if(isPause){
			Pauseband.SetActive(true);
			ShowPauseLayer();
		}
		if(!isPause){
			HidePauseLayer();
		}
		// The stamp is taken after the fade, so the next frame's step covers exactly one frame of
		// real time.
		LastFrameRealTime = Time.realtimeSinceStartup;
	}

	public void ShowPauseLayer(){
		// The fade-in runs only while the band is below full opacity, and the last step can push
		// alpha slightly past 1, which ends it. At 0.9 per second, fading in from 0 takes about
		// 1.1 real seconds.
		if(Pauseband.GetComponent<Image>().color.a < 1){
			if(ismusic){
				btn_music_on.SetActive(true);
				btn_music_off.SetActive(false);
			}
			else{
				btn_music_on.SetActive(false);
				btn_music_off.SetActive(true);
			}
			// Example: a frame of 0.02 real seconds raises the band's alpha by 0.9 * 0.02 = 0.018.
			Pauseband.GetComponent<Image>().color= new Color (Pauseband.GetComponent<Image>().color.r,Pauseband.GetComponent<Image>().color.g,Pauseband.GetComponent<Image>().color.b,Pauseband.GetComponent<Image>().color.a + 0.9f * (Time.realtimeSinceStartup - LastFrameRealTime));
			btn_music_on.GetComponent<Image>().color= new Color (btn_music_on.GetComponent<Image>().color.r,btn_music_on.GetComponent<Image>().color.g,btn_music_on.GetComponent<Image>().color.b,btn_music_on.GetComponent<Image>().color.a + 0.9f * (Time.realtimeSinceStartup - LastFrameRealTime));
			btn_music_off.GetComponent<Image>().color= new Color (btn_music_off.GetComponent<Image>().color.r,btn_music_off.GetComponent<Image>().color.g,btn_music_off.GetComponent<Image>().color.b,btn_music_off.GetComponent<Image>().color.a + 0.9f * (Time.realtimeSinceStartup - LastFrameRealTime));
			btn_share.GetComponent<Image>().color= new Color (btn_share.GetComponent<Image>().color.r,btn_share.GetComponent<Image>().color.g,btn_share.GetComponent<Image>().color.b,btn_share.GetComponent<Image>().color.a + 0.9f * (Time.realtimeSinceStartup - LastFrameRealTime));
			btn_restart.GetComponent<Image>().color= new Color (btn_restart.GetComponent<Image>().color.r,btn_restart.GetComponent<Image>().color.g,btn_restart.GetComponent<Image>().color.b,btn_restart.GetComponent<Image>().color.a + 0.9f * (Time.realtimeSinceStartup - LastFrameRealTime));
			btn_continue.GetComponent<Image>().color= new Color (btn_continue.GetComponent<Image>().color.r,btn_continue.GetComponent<Image>().color.g,btn_continue.GetComponent<Image>().color.b,btn_continue.GetComponent<Image>().color.a + 0.9f * (Time.realtimeSinceStartup - LastFrameRealTime));
		}
		// The pause button fades out at 2 per second, so it goes from 1 to below 0 in about 0.5 s,
		// and is then deactivated. SetContinue and ReStartGame activate it again.
		if(btn_pause.GetComponent<Image>().color.a >= 0){
			btn_pause.GetComponent<Image>().color= new Color (btn_pause.GetComponent<Image>().color.r,btn_pause.GetComponent<Image>().color.g,btn_pause.GetComponent<Image>().color.b,btn_pause.GetComponent<Image>().color.a- 2f * (Time.realtimeSinceStartup - LastFrameRealTime));
		}
		else{
			btn_pause.SetActive(false);
		}
	}

	/// <summary>
	/// Reverses ShowPauseLayer on every unpaused frame. The band and its buttons lose 0.8 alpha per
	/// real second, about 1.25 s from 1 to below 0, and then the band is deactivated. Meanwhile the
	/// pause button regains 0.5 per second until it passes 1. The music buttons' active states are
	/// left unchanged.
	/// </summary>
	void HidePauseLayer(){
		if(Pauseband.GetComponent<Image>().color.a >= 0){
			Pauseband.GetComponent<Image>().color= new Color (Pauseband.GetComponent<Image>().color.r,Pauseband.GetComponent<Image>().color.g,Pauseband.GetComponent<Image>().color.b,Pauseband.GetComponent<Image>().color.a - 0.8f * (Time.realtimeSinceStartup - LastFrameRealTime));

			btn_music_on.GetComponent<Image>().color= new Color (btn_music_on.GetComponent<Image>().color.r,btn_music_on.GetComponent<Image>().color.g,btn_music_on.GetComponent<Image>().color.b,btn_music_on.GetComponent<Image>().color.a - 0.8f * (Time.realtimeSinceStartup - LastFrameRealTime));
			btn_music_off.GetComponent<Image>().color= new Color (btn_music_off.GetComponent<Image>().color.r,btn_music_off.GetComponent<Image>().color.g,btn_music_off.GetComponent<Image>().color.b,btn_music_off.GetComponent<Image>().color.a - 0.8f * (Time.realtimeSinceStartup - LastFrameRealTime));
			btn_share.GetComponent<Image>().color= new Color (btn_share.GetComponent<Image>().color.r,btn_share.GetComponent<Image>().color.g,btn_share.GetComponent<Image>().color.b,btn_share.GetComponent<Image>().color.a - 0.8f * (Time.realtimeSinceStartup - LastFrameRealTime));
			btn_restart.GetComponent<Image>().color= new Color (btn_restart.GetComponent<Image>().color.r,btn_restart.GetComponent<Image>().color.g,btn_restart.GetComponent<Image>().color.b,btn_restart.GetComponent<Image>().color.a - 0.8f * (Time.realtimeSinceStartup - LastFrameRealTime));
			btn_continue.GetComponent<Image>().color= new Color (btn_continue.GetComponent<Image>().color.r,btn_continue.GetComponent<Image>().color.g,btn_continue.GetComponent<Image>().color.b,btn_continue.GetComponent<Image>().color.a - 0.8f * (Time.realtimeSinceStartup - LastFrameRealTime));
		}
		else{
			Pauseband.SetActive(false);
		}
		if(btn_pause.GetComponent<Image>().color.a <=1){
			btn_pause.GetComponent<Image>().color= new Color (btn_pause.GetComponent<Image>().color.r,btn_pause.GetComponent<Image>().color.g,btn_pause.GetComponent<Image>().color.b,btn_pause.GetComponent<Image>().color.a+ 0.5f * (Time.realtimeSinceStartup - LastFrameRealTime));
		}
	}

	public void SetPause(){
		isPause = true;
		CamerControl.isGamePause = true;
		Time.timeScale = 0;
		// Taking the stamp here means the next fade step counts only the real time since the pause
		// began.
		LastFrameRealTime = Time.realtimeSinceStartup;
	}

	public void SetContinue(){
		LastFrameRealTime = Time.realtimeSinceStartup;
		isPause = false;
		CamerControl.isGamePause = false;
		Time.timeScale = 1;
		btn_pause.SetActive(true);
	}

	/// <summary>
	/// Resumes the same way SetContinue does, then marks the Player-tagged object as dead and asks
	/// the camera's CamerControl to restart. FindGameObjectWithTag returns null when no object has
	/// the tag, and the chained calls would then throw.
	/// </summary>
	public void ReStartGame(){
		LastFrameRealTime = Time.realtimeSinceStartup;
		isPause = false;
		CamerControl.isGamePause = false;
		Time.timeScale = 1;
		btn_pause.SetActive(true);
		GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl2D>().isDead = true;
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamerControl>().RestartTheGame();
	}
}
