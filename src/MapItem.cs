/*
 * Plain data component that holds one map item's type, name, position, rotation and scale.
 */
using UnityEngine;

public class MapItem : MonoBehaviour {

	public string itemType ;
	public string itemName;
	public Vector3 itemPostion;
	public Vector3 itemRotation;
	public Vector3 itemScale;

}
