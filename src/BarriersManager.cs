/*
 * Streams level chunks upward as the camera climbs. Each time the camera passes another 11.34-unit
 * band, a randomly chosen map is read through DataManager and its items are taken from the
 * EnemyPool on this object, shifted up one band per step. Objects are queued in creation order and
 * go back to the pool once they fall a band below the camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BarriersManager : MonoBehaviour 
{
	public string MapName;
	private DataManager _dataManager;
	public GameObject MainCamer;
	private int _rate;
	private Queue<GameObject> _barriersQueen;

	public  TextAsset _text;

	void Start () 
	{
		_dataManager=DataManager.GetInstance();
		Init ();
	}

	private void Init()
	{
		// Starting at -1 makes the first Update treat band 0 as new, so a second chunk at offset 1
		// is built right after the one from Init.
		_rate = -1;
		_barriersQueen=new Queue<GameObject>();
		MainCamer.transform.position = new Vector3(0, 0, -10);
		CreatMap (RotateMapName ());
		
	}



	public void CreatMap (string _mapName) 
	{

		Debug.Log (_text);
		_dataManager.readXMLbyInfo(_mapName,_text.text);//读取关卡的信息
		// Example: with _rate 2 the offset is 3, so an item stored at y 1.0 is placed at 1.0 +
		// 34.02 = 35.02.
		int _offset = _rate + 1;
		for (int  i=0; i<_dataManager.MapItemList_Read.Count; i++) 
		{
			MapItem _mapItem = (MapItem)_dataManager.MapItemList_Read[i];
			GameObject obj=  this.GetComponent<EnemyPool>().Gain(_mapItem.itemName);
			_mapItem.itemPostion.y = _mapItem.itemPostion.y + _offset * 11.34f;
			obj.transform.localPosition=_mapItem.itemPostion;
			obj.transform.localEulerAngles=_mapItem.itemRotation;
			obj.transform.localScale=_mapItem.itemScale;
			_barriersQueen.Enqueue(obj);
		}
	}

	 public void WriteMap()
	 {
	 }

	void Update () 
	{
		if((int)(MainCamer.transform.position.y / 11.34f) > _rate)
		{
			_rate = (int)(MainCamer.transform.position.y / 11.34f);
			CreatMap(RotateMapName());
		}
		
		if(_barriersQueen.Count > 0)
		{
			// Only the head is checked, so at most one object leaves the queue per frame; a head
			// that is already destroyed tests false and is dropped without recycling.
			if(_barriersQueen.Peek())
			{
				if(_barriersQueen.Peek().transform.position.y < MainCamer.transform.position.y - 11.34f)
				{
					this.GetComponent<EnemyPool>().Recyle(_barriersQueen.Dequeue());
				}
			}
			else
			{
				_barriersQueen.Dequeue();
			}
		}
		
	}
	
	private string RotateMapName()
	{
		string _stage="1";
		int _indexEnd=1;
		if (MainCamer.transform.position.y<5f) 
		{
			_stage="1";
			_indexEnd=6;
		}
		else if (MainCamer.transform.position.y<80)
		{
			_stage="2";
			_indexEnd=9;
		}
		else
		{
			_stage="3";
			_indexEnd=8;
		}
		
		// Integer Random.Range excludes the upper bound, so stage 1 yields 2-5, stage 2 yields 2-8
		// and stage 3 yields 2-7, giving names such as "2-7".
		int _index=Random.Range(2,_indexEnd);
		
		Debug.Log(_stage+"-"+_index);
		return _stage+"-"+_index;
	}
	
	public void ReStart()
	{
		this.GetComponent<EnemyPool>().RecyleAll();
		Init();
	}
}
