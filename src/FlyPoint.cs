/*
 * Collectible point that attaches itself to the player on contact and, while held, circles the
 * player's centre every frame. The trigger path also raises the score, adds to the player's combo
 * and plays a pickup clip picked by combo count, while the collision path only attaches. Outside
 * code then calls setHold to leave the ring and particle effect on the parent, and setJump to
 * release the point, which the next Update destroys.
 */
using UnityEngine;

public class FlyPoint : MonoBehaviour {

	public GameObject minCircle;
	public GameObject outCircle;
	public GameObject HoldFX;
	public GameObject explore;

	public bool isWithPlayer;
	public GameObject parPlayer;

	private float rollAngle;
	
	private bool isExplored;

	// Use this for initialization
	void Start () {
		isWithPlayer = false;
		rollAngle = 0;

		isExplored = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isWithPlayer){ turnRoll();}

		if(isExplored){ Destroy(this.gameObject); }
	}

	void OnTriggerEnter2D(Collider2D other){

		if(other.gameObject.tag == "Player"){

			outCircle.SetActive(false);
			// Parenting happens before ShowGettingExplore, but the local position is zeroed only
			// after it, so the burst spawns where the point was touched rather than at the
			// player's centre.
			transform.SetParent(other.transform);

			ShowGettingExplore();
			transform.localPosition = new Vector3(0, 0, 0);

			DataManager.GetInstance().score++;

			// The player keeps one point at a time: the previously held one is destroyed before
			// this one is registered.
			if(other.transform.GetComponent<PlayerControl2D>().flyPoint != null){
				Destroy(  other.transform.GetComponent<PlayerControl2D>().flyPoint );			
			}

			other.transform.GetComponent<PlayerControl2D>().GetCombleAdd();

			other.transform.GetComponent<PlayerControl2D>().setFlyPoint(this.gameObject);
			 

			int cl = 0;
			// Caps the clip index at 7, so a combo of 10 plays GetPointClip[7].
			if(other.transform.GetComponent<PlayerControl2D>().combleNumber < 8){
				cl = other.transform.GetComponent<PlayerControl2D>().combleNumber;
			}else{
				 cl = 7;
			}
			

			other.transform.GetComponent<PlayerControl2D>().audioSource2.clip = other.transform.GetComponent<PlayerControl2D>().GetPointClip[cl];
			if(other.transform.GetComponent<PlayerControl2D>().audioSource2.isPlaying){
				other.transform.GetComponent<PlayerControl2D>().audioSource2.Stop();
			}
			
			other.transform.GetComponent<PlayerControl2D>().audioSource2.Play();


			isWithPlayer = true;
		}
	}

	void OnCollisionEnter2D(Collision2D other){
        Debug.Log("Enter!!!!!!OnCollisionEnter2D");
		if(other.gameObject.tag == "Player"){
			
			outCircle.SetActive(false);
			transform.SetParent(other.transform);

			ShowGettingExplore();

			transform.localPosition = new Vector3(0, 0, 0);

			if (other.transform.GetComponent<PlayerControl2D>().flyPoint != null)
			{
				Destroy(other.transform.GetComponent<PlayerControl2D>().flyPoint);
			}
			other.transform.GetComponent<PlayerControl2D>().setFlyPoint(this.gameObject);

			isWithPlayer = true;
		}
	}


	public void setHold(){

		transform.localPosition = new Vector3(0,0,0);

		// outCircle and HoldFX move out of this point onto its parent, so they stay centred there
		// while this point keeps orbiting.
		outCircle.transform.SetParent( transform.parent );
		outCircle.transform.localPosition = new Vector3(0, 0, 0);
		outCircle.SetActive(true);

		HoldFX.transform.SetParent( transform.parent );
		HoldFX.transform.localPosition = new Vector3(0,0,0);
		HoldFX.GetComponent<ParticleSystem>().Play(true);
	}

	public void setJump(){

		isExplored = true;

		isWithPlayer = false;
		if(transform.parent.GetComponent<PlayerControl2D>() != null){
			transform.parent.GetComponent<PlayerControl2D>().flyPoint = null;
		}

		outCircle.SetActive(false);
		HoldFX.SetActive(false);

		// setHold reparented these effects, so destroying this point alone would leave them
		// behind.
		Destroy(outCircle);
		Destroy(HoldFX);
	}


	void turnRoll(){

		rollAngle = rollAngle + Time.deltaTime * 100;
		
		// rollAngle advances 100 degrees per second. Each quadrant derives x as 0.5·|cos| from the
		// tangent and gives it a sign, tracing a circle of radius 0.5. At 60 degrees, tan ≈ 1.732,
		// x = sqrt(0.25/4) = 0.25 and y ≈ 0.433.
		float tan = Mathf.Tan(rollAngle * Mathf.PI/180);
		
		float x = 0;
		float y = 0;
		if (rollAngle > 0 && rollAngle < 90){//(0，无穷)
			x = Mathf.Sqrt(0.25f /(1 + tan * tan));
			y = x * tan;
		}else if(rollAngle == 0 ){
			x = 0.5f;
			y = 0;
		}else if(rollAngle == 90){
			x = 0; 
			y = 0.5f;//无值
		}else if(rollAngle > 90 && rollAngle < 180){
			x = -Mathf.Sqrt(0.25f /(1 + tan * tan));
			y = x * tan;
		}else if(rollAngle == 180){
			x = -0.5f;
			y = 0;
		}else if( rollAngle > 180 && rollAngle < 270){
			x = -Mathf.Sqrt(0.25f /(1 + tan * tan));
			y = x * tan;
		}else if(rollAngle == 270){
			x = 0;
			y = -0.5f;
		}else if(rollAngle > 270 && rollAngle < 360){
			x = Mathf.Sqrt(0.25f /(1 + tan * tan));
			y = x * tan;
		}else if(rollAngle >= 360){
			
			rollAngle = rollAngle - 360;
			
			x = 0.5f;
			y = 0;
		}
		transform.localPosition = new Vector3(x , y , 0);
		
	}

	
	public void ShowGettingExplore(){
		
		// The effect is detached to the scene root at the point's world position, so the burst
		// plays where the point was taken.
		explore.transform.SetParent(null);
		explore.transform.position = transform.position;
		explore.GetComponent<ExploreFX>().isOutPar = true;
		explore.GetComponent<ParticleSystem>().Play(true);
	}
}
