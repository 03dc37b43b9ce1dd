/*
 * Drives the camera and the parallax backdrop each frame. The camera follows the player upward
 * only, and horizontally only within ±0.8; MoveCamer then places five background layers from that
 * position. RestartTheGame spawns a fresh player and has the BarriersManager on BG_05 rebuild the
 * level.
 */
using UnityEngine;

public class CamerControl : MonoBehaviour
{
	public static bool isGamePause = false;
	
	
	private Vector3 Distance01;
	private Vector3 Distance02;
	private Vector3 Distance03;
	private Vector3 Distance04;
	private Vector3 Distance05;
	private Vector3 Distance06;
	
	public bool isGameStart;
	
	private float startY;
	
	public GameObject BgScores;
	public GameObject perMakePlayer;
	public GameObject BG_01;
	public GameObject BG_02;
	public GameObject BG_03;
	public GameObject BG_04;
	public GameObject BG_05;
	public GameObject BG_06;
	public GameObject player;
	public GameObject colliderLeft;
	public GameObject colliderRight;
	public AudioSource BGMSource;
	private Vector3 oldCarmeraPos;
	
	void Awake()
	{
		Application.targetFrameRate = 100;
		oldCarmeraPos = transform.position;
		isGameStart = false;
	
	}
	
	void Update()
	{
		Vector3 playerPos = Vector3.zero;//目标玩家位置
		
		//相机位置改变
		
	    Vector3 newCarmeraPos = transform.position;
			
		oldCarmeraPos = transform.position;
		
		if(player!=null)
		{
			playerPos = player.transform.position;
		}
		// Height only ever increases, so a falling player leaves the camera where it is; with no
		// player the target is the origin.
		if(playerPos.y>oldCarmeraPos.y)
		{
			newCarmeraPos.y = playerPos.y;
		}
		
		// A player at exactly -0.8 or 0.8 matches no branch, which leaves the camera x unchanged.
		if(playerPos.x>-0.8f&&playerPos.x<0.8f)
		{
			newCarmeraPos.x = playerPos.x;
		}
		else if(playerPos.x<-0.8f)
		{
			newCarmeraPos.x=-0.8f;
		}
		else if(playerPos.x>0.8f)
		{
			newCarmeraPos.x=0.8f;
		}
		
		newCarmeraPos.z = -10;
		
		transform.position = newCarmeraPos;
		
		MoveCamer(transform.position);
	}
	
	
	// pos世界队标，目前相机的队标
	private void MoveCamer(Vector3 pos)
	{
		// The same ±0.8 clamp as in Update, so the layers never follow past those limits.
		if(pos.x<-0.8f)
		{
			pos.x = -0.8f;
		}
		if(pos.x>0.8f)
		{
			pos.x = 0.8f;
		}
		//背景移动根据相机移动的速度
		
		
		
		//1
		Distance01 = new Vector3(pos.x -0*pos.x/500,pos.y -0*pos.y/500, BG_01.transform.position.z);
		//2
		Distance02 = new Vector3(pos.x -50*pos.x/500 ,pos.y -0*pos.y/500,  BG_02.transform.position.z);
		//3
		int a=(int)((pos.y-(pos.y -100*pos.y/500))/11.34f);
		// Each layer moves at a fraction of camera travel: BG_02 x at 0.9, BG_03 at 0.8, with y
		// pushed forward by whole 11.34 tiles. For example, camera y 60 gives 48 plus one tile,
		// 59.34, which keeps the repeating layer near the view.
		Distance03 = new Vector3(pos.x -100*pos.x/500 ,pos.y -100*pos.y/500+11.34f*a,  BG_03.transform.position.z);
		//4
		int b=(int)((pos.y-(pos.y -400*pos.y/500))/11.34f);
		// BG_04 moves at 0.2 with the same tile snapping; camera y 60 gives 12 + 4 tiles = 57.36.
		Distance04 = new Vector3(pos.x -400*pos.x/500 ,pos.y -400*pos.y/500+11.34f*b,  BG_04.transform.position.z);
		
		//6
		Distance06 = new Vector3(pos.x -510*pos.x/500,pos.y -510*pos.y/500, BG_06.transform.position.z);
		
		// BG_01 matches the camera exactly, while BG_06 uses a factor of -0.02 and drifts slightly
		// opposite to the camera.
		BG_01.transform.position = Distance01;
		BG_02.transform.position = Distance02;
		BG_03.transform.position = Distance03;
		BG_04.transform.position = Distance04;
		BG_06.transform.position = Distance06;
	}
	
	public void RestartTheGame()
	{
		// The flag is cleared only in Awake here, so calls after the first do nothing until the
		// component is reloaded.
		if (!isGameStart) {
			isGameStart = true;
			
			// Only the first object found with the tag is destroyed.
			if (GameObject.FindGameObjectWithTag ("JumpFx") != null) {
				Destroy (GameObject.FindGameObjectWithTag ("JumpFx"));
			}
			
			Application.targetFrameRate = 100;
			
			oldCarmeraPos = transform.position;
				
			BgScores.SetActive (true);
			player = Instantiate (perMakePlayer);
			
			player.GetComponent<PlayerControl2D> ().ResetPlayer ();
			
			player.transform.SetParent (GameObject.FindGameObjectWithTag ("gameStuff").transform);
			
            // ReStart returns every pooled object and moves the camera back to (0,0,-10) before
            // generating the first chunks again.
            BG_05.GetComponent<BarriersManager> ().ReStart ();
		}
	}
	
	
	public void TrunOnMusic()
	{
		BGMSource.mute = false;
	}
	public void TrunOffMusic()
	{
		BGMSource.mute = true;
	}
		
}
