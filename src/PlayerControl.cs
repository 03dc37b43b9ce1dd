/*
 * Drives a drag-and-release launch for a player that uses 3D physics. A press while CanJump is set
 * records the start point and zeroes gravity. Each held frame damps the velocity, recomputes
 * direction and power from the drag and aims the pointer. Releasing applies the force, restores
 * oldGravity and clears CanJump until setFlyPoint is called again. Touching an object tagged Enemy
 * starts the death effect, and Update destroys the player once that effect stops.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {

	public float moveSpeed;
	public bool isDead;
	public float MaxPower;

	public GameObject pointer;
	public GameObject flyPoint;
	public GameObject getPointFX;
	public GameObject deadFx;

	private bool ispreJump;

	public Vector3 oldGravity;
	private Rigidbody _rigidbody;
	private float powerPoint;
	Vector3 point1 ;
	Vector3 point2;
	Vector3 flyDirection;
	public bool CanJump;

	// Use this for initialization
	void Start () {
		ispreJump = false;
		CanJump = false;
		// Physics.gravity is global, so zeroing it here and on each press affects every rigidbody
		// in the scene, not only the player.
		Physics.gravity = new Vector3(0,0,0);
		_rigidbody = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isDead == true){
			_rigidbody.velocity = new Vector3(0,0,0);
			if(deadFx.GetComponent<ParticleSystem>().isStopped){
				Destroy(gameObject);
			}
		}
		else{
		makeBodyDirection();
		if(CanJump){
			if(Input.GetMouseButtonDown(0)){
				
				point1 = Input.mousePosition;
				ispreJump = true;//自由落体

				Physics.gravity = new Vector3(0,0,0);//设置全局重力加速度为0
				GetComponent<Animator>().SetBool("isHold", true);
				if(flyPoint.GetComponent<FlyPoint>() != null){
					flyPoint.GetComponent<FlyPoint>().setHold();
				}
				GetComponent<Animator>().SetBool("isHoldWall", false);
			}
			// 松手时飞出去
			if(Input.GetMouseButtonUp(0) && ispreJump){
				flyOut();
				Physics.gravity = oldGravity;
				ispreJump = false;
				GetComponent<Animator>().SetBool("isHold", false);

				if(flyPoint.GetComponent<FlyPoint>() != null){
					flyPoint.GetComponent<FlyPoint>().setJump();
				}
				CanJump = false;
			}

			// 飞行状态为 true
			if(ispreJump){
				// Dividing by 1.5 every frame damps the body nearly to rest while the drag is
				// held. The decay is applied per frame, so it is faster at higher frame rates.
				_rigidbody.velocity = _rigidbody.velocity / 1.5f ;
				point2 = Input.mousePosition;
				showDirction();
			}
		}
		}
	}

	//触碰飞出 方法---
	void flyOut(){
		_rigidbody.AddForce( new Vector3(flyDirection.x * powerPoint,flyDirection.y * powerPoint ,0));
		// Leftward and straight-vertical launches mirror the Y scale, because makeBodyDirection
		// turns the body to the velocity angle.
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
		// The launch goes opposite to the drag. Example: press at (100,100) with the mouse now at
		// (70,60) gives a difference of (30,40), a distance of 50, a direction of (0.6,0.8) and a
		// power of 100. With MaxPower 80 the power is capped at 80, the pointer scale becomes
		// (0.5,2,1) and its rotation is about 143 degrees. A zero-length drag leaves direction
		// (0,0) and power 0.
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
		Vector3 VelocityPoint = _rigidbody.velocity;
		float x = VelocityPoint.x;
		float y = VelocityPoint.y;
		// Atan2 gives the velocity's heading in degrees. At zero velocity it returns 0, so a body
		// at rest faces along +X.
		float angle = Mathf.Atan2(y,x) * (180 / Mathf.PI);
		transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
	}
	//设置落脚点
	public void setFlyPoint(GameObject flyP){
		flyPoint = flyP;
		CanJump = true;
	}
	void OnTriggerEnter(Collider other)
	{
		Debug.Log(other.gameObject.tag);
		if(other.gameObject.tag == "wallCollider"){
			GetComponent<Animator>().SetBool("isHoldWall", true);
		}
		if(other.gameObject.tag == "Enemy"){
			deadFx.GetComponent<ParticleSystem>().Play();
			isDead = true;
			Destroy(gameObject.GetComponent<SpriteRenderer>());
			GetComponent<SphereCollider>().enabled = false;
			pointer.transform.position = new Vector3(-10,-10,0); 
		}
	}
	void OnCollisionEnter(Collision other)
	{
		Debug.Log("Collision!" + other.gameObject.tag);
		if(other.gameObject.tag == "Enemy"){
			deadFx.GetComponent<ParticleSystem>().Play();
			isDead = true;
			Destroy(gameObject.GetComponent<SpriteRenderer>());
			GetComponent<SphereCollider>().enabled = false;
			pointer.transform.position = new Vector3(-10,-10,0); 
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.tag == "wallCollider"){
			GetComponent<Animator>().SetBool("isHoldWall", false);
		}
	}
}
