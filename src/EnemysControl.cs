/*
 * Animates and moves one enemy according to EnemyNumber. Kind 0 only blinks a child's eyes. Kind 1
 * blinks, walks sideways by moveDis every moveTimeCold seconds, and destroys itself once its x
 * leaves the range -4 to 4.
 */
using UnityEngine;

public class EnemysControl : MonoBehaviour {
	
	
	public int EnemyNumber;
	
	float _changeTime = 0;
	
	public float moveTimeCold;//移动时间间隔
	public float moveSpeed;//移动速度
	public float moveDis;//移动距离
	
	public bool DirctionIsLeft;
	float timeCount1=0;

	float timeCount2 =0;
	
	GameObject _player;
	
    int dirc;
	
	// Use this for initialization
	void Start () 
	{
		_changeTime = 0;
		timeCount1=0;
		_player = GameObject.FindGameObjectWithTag ("Player");
		// Facing left mirrors the sprite by negating the x scale and makes later moves go toward
		// negative x.
		if(DirctionIsLeft)
		{
			dirc = -1;
			transform.localScale = new Vector3(-1*transform.localScale.x,transform.localScale.y,transform.localScale.z);
		}
		else
		{
			dirc = 1;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		playAnim();
		showMoveMent();
		if(EnemyNumber == 1)
		{
			if(transform.position.x >= 4 || transform.position.x <= -4)
			{
				Destroy(gameObject);
			}
		}
	}
	
	void playAnim()
	{
		if(EnemyNumber == 0)
		{
			// Once a second an integer 0-10 is sent to the Animator, because integer Random.Range
			// excludes 11.
			if(timeCount1 >= 1)
			{
				timeCount1 = 0;
				transform.FindChild("Eyes1").GetComponent<Animator>().SetInteger("ChangeClose",Random.Range(0,11));
			}
			else
			{
				timeCount1+=Time.deltaTime;
			}
		}
		else if(EnemyNumber == 1)
		{
			if(timeCount1 >= 1)
			{
				timeCount1 = 0;
				GetComponent<Animator>().SetInteger("ChangeClose",Random.Range(0,11));
			}
			else
			{
				timeCount1+=Time.deltaTime;
			}
		}
	}
	
	void showMoveMent()
	{
		if(_changeTime > moveTimeCold)
		{
			_changeTime = 0;
			if(EnemyNumber == 0)
			{
			}
			else if(EnemyNumber == 1)
			{
				GetComponent<Animator>().SetBool("isMove",true);
				// iTween moves the object by this offset over 8 seconds, while a new move can
				// start every moveTimeCold seconds.
				iTween.MoveBy(gameObject,new Vector3(moveDis*dirc,0,0),8);
			}
			
		}
		else 
		{	
			_changeTime += Time.deltaTime;
		}
	}
	
	
	void OnCollisionEnter2D(Collision2D other) 
	{
	}
	
	void onTriggerEnter2D(Collider2D other)
	{
	}
}
