/*
 * Runs the same drag-and-release launch as the 3D player control, using a Rigidbody2D whose own
 * gravityScale is switched off while holding. It adds sounds, a launch effect that stays where the
 * launch happened, a combo counter and an automatic release after HoldTimes seconds. ResetPlayer
 * sets up references and state, so it must run before Update; Start calls it, and calling it again
 * respawns the player at (0,-3,0). Input is ignored while CamerControl.isGamePause is set. After
 * death, GameEnd.isEnd is raised once the death effect stops.
 */
using UnityEngine;

public class PlayerControl2D : MonoBehaviour {
	
	public float moveSpeed;
	public bool isDead;
	public float MaxPower;
	
	public GameObject pointer;
	public GameObject flyPoint;
	public GameObject getPointFX;
	public GameObject FlyOutFx;
	public GameObject deadFx;
	
	private bool ispreJump;
	
	public Vector3 oldGravity;
	private Rigidbody2D _rigidbody;
	private float powerPoint;
	Vector3 point1 ;
	Vector3 point2;
	Vector3 flyDirection;
	public bool CanJump;

	public AudioClip JumpClip;
	public AudioClip DeadClip;
	public AudioClip HoldClip;
	public AudioClip[] GetPointClip;

	public AudioSource audioSource;
	public AudioSource audioSource2;

	private float holdedTime;
	public float HoldTimes;

	private CamerControl MainCameras;

	/// <summary>
	/// Seconds since the last GetCombleAdd; once this exceeds combleCold, Update clears
	/// combleNumber. Example: with combleCold 2, hits 1.5 s apart keep raising the count, but a 2.5
	/// s gap resets it to 0.
	/// </summary>
	private float combleTimes;
	public float combleCold;
	public int combleNumber;

	// Use this for initialization
	void Start () {
		ResetPlayer ();
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isDead == true){
			_rigidbody.velocity = new Vector2(0,0);
			if(deadFx.GetComponent<ParticleSystem>().isStopped){
				GameEnd.isEnd = true;
				Destroy(gameObject);
			}
		}
		else{

			// Player sounds follow the camera's background-music mute on every frame, so turning
			// the music off also silences these effects.
			audioSource.mute = MainCameras.BGMSource.mute ;
			audioSource2.mute = MainCameras.BGMSource.mute;

			if(combleTimes <= combleCold){
				combleTimes += Time.deltaTime;
			}
			else{
				combleTimes = 0;
				combleNumber = 0;
			}

			makeBodyDirection();
			if(CanJump && !CamerControl.isGamePause){
				if(Input.GetMouseButtonDown(0)){
					Vector3  clip = Input.mousePosition;
					// A press with x at most 60 and y at least 580 screen pixels is dropped before
					// any hold state is set, so it cannot start a launch.
					if(clip.x <= 60){
						if(Input.mousePosition.y >= 580){
							return;
						}
					}
					audioSource.clip = HoldClip;
					if(audioSource.isPlaying){
						audioSource.Stop();
					}
					audioSource.Play();
					// While aiming, the launch effect is stopped and attached to the player.
					// flyOut then detaches it at the launch spot before playing it, so the effect
					// stays there instead of following the player.
					FlyOutFx.GetComponent<ParticleSystem>().Stop();
					FlyOutFx.transform.SetParent(transform);
					FlyOutFx.transform.localRotation = Quaternion.Euler(new Vector3(0,90,0));

					point1 = Input.mousePosition;
					ispreJump = true;//自由落体
					
					_rigidbody.gravityScale = 0;//设置本体重力
					GetComponent<Animator>().SetBool("isHold", true);
					if(flyPoint.GetComponent<FlyPoint>() != null){
						flyPoint.GetComponent<FlyPoint>().setHold();
					}
					GetComponent<Animator>().SetBool("isHoldWall", false);
				}
				// 松手时飞出去
				if(Input.GetMouseButtonUp(0) && ispreJump){
					// holdedTime is cleared on a manual release so that the next hold gets the
					// full HoldTimes.
					holdedTime = 0 ;
					flyOut();
					GetComponent<Animator>().SetBool("isSit", false);
					_rigidbody.gravityScale = 1;
					ispreJump = false;
					GetComponent<Animator>().SetBool("isHold", false);
					if(flyPoint.GetComponent<FlyPoint>() != null){
						flyPoint.GetComponent<FlyPoint>().setJump();
					}
					CanJump = false;
				}
				
				// 飞行状态为 true
				if(ispreJump){
					_rigidbody.velocity = _rigidbody.velocity / 1.5f ;
					point2 = Input.mousePosition;
					showDirction();
					// Auto-release: once the hold has lasted more than HoldTimes seconds of scaled
					// time, the same steps as a manual release run with the current aim.
					if(holdedTime <= HoldTimes){
						holdedTime += Time.deltaTime;
					}
					else{
						holdedTime = 0 ;
						flyOut();
						GetComponent<Animator>().SetBool("isSit", false);
						_rigidbody.gravityScale = 1;
						ispreJump = false;
						GetComponent<Animator>().SetBool("isHold", false);
						if(flyPoint.GetComponent<FlyPoint>() != null){
							flyPoint.GetComponent<FlyPoint>().setJump();
						}
						CanJump = false;
					}
				}
			}
		}
	}
	
	//触碰飞出 方法---
	void flyOut(){

		audioSource.clip = JumpClip;
		if(audioSource.isPlaying){
			audioSource.Stop();
		}
		audioSource.Play();

		_rigidbody.AddForce( new Vector3(flyDirection.x * powerPoint,flyDirection.y * powerPoint));
		FlyOutFx.transform.SetParent(null);
		FlyOutFx.transform.position = transform.position;
		FlyOutFx.GetComponent<ParticleSystem>().Play();
		
		if(flyDirection.x > 0){
			//right
			transform.localScale = new Vector3(1,1,1);
		}
		else{
			//left
			transform.localScale = new Vector3(1,-1,1);
		}
		powerPoint = 0;
		pointer.transform.position = new Vector3(-10,-10,0); 
	}
	//触碰后方向转为
	void showDirction(){
		float point_x = point1.x - point2.x;
		float point_y = point1.y - point2.y;
		float distan = Mathf.Sqrt( point_x * point_x + point_y * point_y);
		if(distan != 0){
			point_x = (point_x / distan);
			point_y = (point_y / distan);
		}
		//飞行方向
		flyDirection = new Vector3(point_x,point_y,point1.z);
		powerPoint = distan*2;
		if(powerPoint >= MaxPower){
			powerPoint = MaxPower;
		}
		pointer.transform.localScale = new Vector3(1.5f - powerPoint / MaxPower,1 + powerPoint / MaxPower,1);
		pointer.transform.position = transform.position;
		//转换为角度
		float angle = Mathf.Atan2(point_y,point_x) * (180 / Mathf.PI);
		
		pointer.transform.rotation = Quaternion.Euler(new Vector3(0,0,angle + 90));
	}
	
	void makeBodyDirection(){
		Vector2 VelocityPoint = _rigidbody.velocity;
		float x = VelocityPoint.x;
		float y = VelocityPoint.y;
		float angle = Mathf.Atan2(y,x) * (180 / Mathf.PI);
		transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
	}
	//设置落脚点
	public void setFlyPoint(GameObject flyP){
		flyPoint = flyP;
		CanJump = true;
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		Debug.Log(other.gameObject.tag);
		if(other.gameObject.tag == "wallCollider"){
			GetComponent<Animator>().SetBool("isHoldWall", true);
		}
		// Enemy contact through either a trigger or a collision runs the same death steps. The
		// sprite renderer is destroyed and the collider is disabled, so the body disappears and
		// raises no further contacts while the particle effect keeps playing.
		if(other.gameObject.tag == "Enemy"){
			deadFx.GetComponent<ParticleSystem>().Play();
			isDead = true;

			audioSource.clip = DeadClip;
			if(audioSource.isPlaying){
				audioSource.Stop();
			}
			audioSource.Play();

			Destroy(gameObject.GetComponent<SpriteRenderer>());
			GetComponent<CircleCollider2D>().enabled = false;
			pointer.transform.position = new Vector3(-10,-10,0); 
		}
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		Debug.Log("Collision!" + other.gameObject.tag);
		if(other.gameObject.tag == "Enemy"){
			deadFx.GetComponent<ParticleSystem>().Play();
			isDead = true;

			audioSource.clip = DeadClip;
			if(audioSource.isPlaying){
				audioSource.Stop();
			}
			audioSource.Play();

			Destroy(gameObject.GetComponent<SpriteRenderer>());
			GetComponent<CircleCollider2D>().enabled = false;
			pointer.transform.position = new Vector3(-10,-10,0); 
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if(other.gameObject.tag == "wallCollider"){
			GetComponent<Animator>().SetBool("isHoldWall", false);
		}
	}

	public void ResetPlayer(){

		// The pointer is looked up by tag only when it is not already assigned, so a reference set
		// in the inspector takes priority.
		if(pointer == null){
			pointer = GameObject.FindGameObjectWithTag("Pointer");
		}
		MainCameras = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CamerControl>();

		audioSource.mute = MainCameras.BGMSource.mute ;
		audioSource2.mute = MainCameras.BGMSource.mute ;
		
		combleNumber = 0;
		combleTimes = 0;
		
		holdedTime = 0;
		
		audioSource.Stop();

		GetComponent<Animator>().SetBool("isSit", true);
		
		// Resetting also zeroes the shared score held by DataManager.
		DataManager.GetInstance().score = 0 ;
		
		ispreJump = false;
		CanJump = true;
		_rigidbody = GetComponent<Rigidbody2D>();
		// Gravity stays off and velocity stays zero until the first launch sets gravityScale back
		// to 1.
		_rigidbody.gravityScale = 0;
		_rigidbody.velocity = new Vector3(0,0,0);
		isDead = false;
		transform.position = new Vector3(0,-3f,0);

		GameEnd.isEnd = false ;
	}

	/// <summary>
	/// Raises the combo count and restarts its timer, so the combo survives for another combleCold
	/// seconds.
	/// </summary>
	public void GetCombleAdd(){
		combleNumber += 1;
		combleTimes = 0;
	}
}
