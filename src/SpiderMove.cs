/*
 * Moves this object up and down along its local y between -5 and 5, pinning local x to 0 and z to
 * -0.5, and flips its y scale at each turn.
 */
using UnityEngine;

public class SpiderMove : MonoBehaviour {
    public int isUp;
    public float MoveSpeed;
	// Use this for initialization
	void Start () {
        // isUp is normalized to a direction of 1 or -1, with 0 counting as up, and a MoveSpeed of
        // 0 becomes 2.
        if (isUp >= 0)
        {
            isUp = 1;
        }
        else if(isUp<0)
        {
            isUp = -1;
        }
        if(MoveSpeed==0)
        {
            MoveSpeed = 2;
        }
	}
	
	// Update is called once per frame
	void Update () {
        transform.localPosition = new Vector3(0, transform.localPosition.y + MoveSpeed * Time.deltaTime * isUp, -0.5f);
        if((transform.localPosition.y>=5 && isUp>0)||(transform.localPosition.y<=-5 && isUp<0))
       { isUp = -isUp;
            if (isUp > 0)
            {
                transform.localScale = new Vector3(transform.localScale.x, -1, transform.localScale.z);
            }
            if (isUp < 0)
            {
                transform.localScale = new Vector3(transform.localScale.x, 1, transform.localScale.z);
            }
        }
    }
}
