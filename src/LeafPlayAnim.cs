using UnityEngine;

public class LeafPlayAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Turns the "IsPlayed" animator flag on while an object tagged "Player" is inside the trigger.
	/// </summary>
	void OnTriggerEnter(Collider others)//若进入识别
	{
		if(others.gameObject.tag == "Player")//若进入物体属于"Player"
		{
			GetComponent<Animator>().SetBool("IsPlayed", true);//播放水花动画
		}
	}
	
	void OnTriggerExit(Collider others)//离开识别
	{
		if(others.gameObject.tag == "Player")//若离开物体属于"Player"
		{
			GetComponent<Animator>().SetBool("IsPlayed", false);//停止水花动画
		}
	}
}
