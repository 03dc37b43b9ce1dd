/*
 * Destroys its object once isOutPar is set and its particle system has stopped.
 */
using UnityEngine;

public class ExploreFX : MonoBehaviour 
{
	public bool isOutPar;
	void Start () 
	{
		isOutPar = false;
	}
	
	void Update () 
	{
		if(isOutPar && GetComponent<ParticleSystem>().isStopped)
		{
			Destroy(gameObject);
		}
	}
}
