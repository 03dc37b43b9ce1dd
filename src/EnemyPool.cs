/*
 * Keeps one queue of inactive, reusable instances per item kind, keyed by fixed name strings. Gain
 * hands out an activated instance, creating one through ExpandPool when that kind's queue is
 * empty. Recyle deactivates an object and returns it to the queue chosen from its name. RecyleAll
 * destroys the children of the bg05-tagged object and empties every queue. An unknown name makes
 * Gain return null and makes ExpandPool add nothing.
 */
using UnityEngine;
using System.Collections.Generic;


public class EnemyPool : MonoBehaviour {



	/// <summary>
	/// Prefabs cloned by ExpandPool; each name string below maps to one of these and to one queue.
	/// </summary>
	public GameObject Barrier_ShuZhi01;
	public GameObject Barrier_ShuZhi02;
	public GameObject Barrier_ShuZhi03;
	public GameObject Barrier_ShuZhi04;
	public GameObject Barrier_ShuZhi05;
	

	public GameObject Enemy_Bat;

	public GameObject Enemy_Mifeng;

	public GameObject Enemy_Maoqiu;

    public GameObject Enemy_Spider;

    public GameObject Energy_FlyPoint;

	/// <summary>
	/// Queue numbering: 1-4 hold Barrier_ShuZhi01-04, 5 Enemy_Bat, 6 Enemy_Mifeng, 7 Enemy_Maoqiu,
	/// 8 Energy_FlyPoint, 9 Barrier_ShuZhi05 and 10 Enemy_Spider.
	/// </summary>
	public Queue<GameObject> _avaliableIndex1;
	public Queue<GameObject> _avaliableIndex2;
	public Queue<GameObject> _avaliableIndex3;
	public Queue<GameObject> _avaliableIndex4;
	public Queue<GameObject> _avaliableIndex5;
	public Queue<GameObject> _avaliableIndex6;
	public Queue<GameObject> _avaliableIndex7;
	public Queue<GameObject> _avaliableIndex8;
	public Queue<GameObject> _avaliableIndex9;
	public Queue<GameObject> _avaliableIndex10;

    
	/// <summary>
	/// Creates only the queues that are still null, so any queue already assigned when Awake runs
	/// keeps its contents.
	/// </summary>
	void Awake()
	{
		if(_avaliableIndex1 == null)
        {
			_avaliableIndex1 = new Queue<GameObject>();
		}
		if(_avaliableIndex2 == null)
		{
			_avaliableIndex2 = new Queue<GameObject>();
		}
		
		if(_avaliableIndex3 == null)
		{
			_avaliableIndex3 = new Queue<GameObject>();
		}
		
		if(_avaliableIndex4 == null)
		{
			_avaliableIndex4 = new Queue<GameObject>();
		}

		if(_avaliableIndex5 == null)
		{
			_avaliableIndex5 = new Queue<GameObject>();
		}

		if(_avaliableIndex6 == null)
		{
			_avaliableIndex6 = new Queue<GameObject>();
		}

		if(_avaliableIndex7 == null)
		{
			_avaliableIndex7 = new Queue<GameObject>();
		}

		if(_avaliableIndex8 == null)
		{
			_avaliableIndex8 = new Queue<GameObject>();
		}
		if(_avaliableIndex9 == null)
		{
			_avaliableIndex9 = new Queue<GameObject>();
		}

		if(_avaliableIndex10 == null)
		{
			_avaliableIndex10 = new Queue<GameObject>();
		}
	}
	
	/// <summary>
	/// Adds exactly one instance per call. Gain calls it only when the matching queue is empty, so
	/// the pool grows one object at a time whenever demand outruns returns.
	/// </summary>
	public void ExpandPool(string itemName)
	{
		switch(itemName)
		{
		case "Barrier_ShuZhi01":
		{
		GameObject	_temp1 = Instantiate(Barrier_ShuZhi01);
			// The clone sits under this object and is deactivated after being queued, so it stays
			// hidden until Gain activates it.
			_temp1.transform.parent = transform;
			_avaliableIndex1.Enqueue(_temp1);
			_temp1.SetActive(false);
		}
			break;
		case "Barrier_ShuZhi02":
		{
		GameObject	_temp2 = Instantiate(Barrier_ShuZhi02);
			_temp2.transform.parent = transform;
			_avaliableIndex2.Enqueue(_temp2);
			_temp2.SetActive(false);
		}
			break;
		case "Barrier_ShuZhi03":
		{
		GameObject	_temp3 = Instantiate(Barrier_ShuZhi03);
			_temp3.transform.parent = transform;
			_avaliableIndex3.Enqueue(_temp3);
			_temp3.SetActive(false);
		}
			break;
		case "Barrier_ShuZhi04":
		{
		GameObject	_temp4 = Instantiate(Barrier_ShuZhi04);
			_temp4.transform.parent = transform;
			_avaliableIndex4.Enqueue(_temp4);
			_temp4.SetActive(false);
		}
			break;

		case "Enemy_Bat":
		{
		GameObject	_temp5 = Instantiate(Enemy_Bat);
			_temp5.transform.parent = transform;
			_avaliableIndex5.Enqueue(_temp5);
			_temp5.SetActive(false);
		}
			break;

		case "Enemy_Mifeng":
		{
			GameObject _temp6 = Instantiate(Enemy_Mifeng);
			_temp6.transform.parent = transform;
			_avaliableIndex6.Enqueue(_temp6);
			_temp6.SetActive(false);
		}
			break;
		// Both this case and Gain spell the name with a capital Q, and string comparison is
		// case-sensitive, so a request must use that exact spelling.
		case "Enemy_MaoQiu":
		{
			GameObject	_temp7 = Instantiate(Enemy_Maoqiu);
			_temp7.transform.parent = transform;
			_avaliableIndex7.Enqueue(_temp7);
			_temp7.SetActive(false);
		}
			break;

        case "Energy_FlyPoint":
        {
            GameObject _temp8 = Instantiate(Energy_FlyPoint);
            _temp8.transform.parent = transform;
            _avaliableIndex8.Enqueue(_temp8);
            _temp8.SetActive(false);
        }
            break;

		case "Barrier_ShuZhi05":
		{
		GameObject	_temp9 = Instantiate(Barrier_ShuZhi05);
			_temp9.transform.parent = transform;
			_avaliableIndex9.Enqueue(_temp9);
			_temp9.SetActive(false);
		}
			break;
		case "Enemy_Spider":
		{ 
			GameObject	_temp10 = Instantiate(Enemy_Spider);
			_temp10.transform.parent = transform;
			_avaliableIndex10.Enqueue(_temp10);
			_temp10.SetActive(false);
		}
			break;
		}

	}
	
	

	public void Recyle(GameObject recyleObj)
	{
		// The name must contain at least one underscore, or indexing parseID[1] throws. Only the
		// first two parts are kept, e.g. "Enemy_Bat_3" becomes "Enemy_Bat".
		string[] parseID = recyleObj.transform.name.Split('_');
		string tempName= parseID[0] + "_" + parseID[1];
		switch(tempName)
		{
		case "Barrier_ShuZhi01":
		{
				_avaliableIndex1.Enqueue(recyleObj);
      
		}
			break;
		case "Barrier_ShuZhi02":
		{
				_avaliableIndex2.Enqueue(recyleObj);
		}
			break;
		case "Barrier_ShuZhi03":
		{
				_avaliableIndex3.Enqueue(recyleObj);
		}
			break;
		case "Barrier_ShuZhi04":
		{
				_avaliableIndex4.Enqueue(recyleObj);
		}
			break;
		case "Enemy_Bat":
		{
				_avaliableIndex5.Enqueue(recyleObj);
		}
			break;
		case "Enemy_Mifeng":
		{
				_avaliableIndex6.Enqueue(recyleObj);
		}
			break;
		case "Enemy_Maoqiu":
		{
				_avaliableIndex7.Enqueue(recyleObj);
		}
			break;
		case "Energy_FlyPoint":
		{
				_avaliableIndex8.Enqueue(recyleObj);
		}
			break;
		case "Barrier_ShuZhi05":
		{
				_avaliableIndex9.Enqueue(recyleObj);
		}
			break;
		case "Enemy_Spider":
		{
				_avaliableIndex10.Enqueue(recyleObj);
		}
			break;
		}
		// Every object is deactivated, including one whose name matches no case and so is not
		// queued again.
		recyleObj.SetActive(false);
	}

	public void RecyleAll()
	{
		GameObject bg = GameObject.FindGameObjectWithTag("bg05");
		// Destroy is deferred to the end of the frame, so childCount does not shrink during the
		// loop and indexing by i reaches every child.
		for(int i =0;i < bg.transform.childCount;i++)
		{
			Destroy(bg.transform.GetChild(i).gameObject);
		}

		// Clearing drops the pool's references to idle objects, so later Gain calls build fresh
		// instances through ExpandPool.
		_avaliableIndex1.Clear();
		_avaliableIndex2.Clear();
		_avaliableIndex3.Clear();
		_avaliableIndex4.Clear();
		_avaliableIndex5.Clear();
		_avaliableIndex6.Clear();
		_avaliableIndex7.Clear();
		_avaliableIndex8.Clear();
		_avaliableIndex9.Clear();
		_avaliableIndex10.Clear();
	}
	
	/// <summary>
	/// Every branch follows the same steps: grow the queue by one if it is empty, activate the
	/// head, then dequeue and return it. The caller holds an active object until it passes it to
	/// Recyle.
	/// </summary>
	public GameObject Gain(string itemName)
	{
		if(itemName == "Barrier_ShuZhi01")
		{
			if(_avaliableIndex1.Count <= 0)
			{
				ExpandPool(itemName);
			}
			// Activating through Peek before Dequeue returns the object already active; the queue
			// cannot be empty here because ExpandPool has just added one for this known name.
			_avaliableIndex1.Peek().SetActive(true);
			return _avaliableIndex1.Dequeue();
		}
		else if(itemName == "Barrier_ShuZhi02")
		{
			if(_avaliableIndex2.Count <= 0)
			{
				ExpandPool(itemName);
			}
			_avaliableIndex2.Peek().SetActive(true);
			return _avaliableIndex2.Dequeue();
		}
		else if(itemName == "Barrier_ShuZhi03")
		{
			if(_avaliableIndex3.Count <= 0)
			{
				ExpandPool(itemName);
			}
			
			_avaliableIndex3.Peek().SetActive(true);
			return _avaliableIndex3.Dequeue();
		}
		else if(itemName == "Barrier_ShuZhi04")
		{
			if(_avaliableIndex4.Count <= 0)
			{
				ExpandPool(itemName);
			}
			_avaliableIndex4.Peek().SetActive(true);
			return _avaliableIndex4.Dequeue();
		}
		
		else if(itemName == "Enemy_Bat")
		{
			if(_avaliableIndex5.Count <= 0)
			{
				ExpandPool(itemName);
			}
			_avaliableIndex5.Peek().SetActive(true);
			return _avaliableIndex5.Dequeue();
		}

		else if(itemName == "Enemy_Mifeng")
		{
			if(_avaliableIndex6.Count <= 0)
			{
				ExpandPool(itemName);
			}
			_avaliableIndex6.Peek().SetActive(true);
			return _avaliableIndex6.Dequeue();
		}

		else if(itemName ==  "Enemy_MaoQiu")
		{
			if(_avaliableIndex7.Count <= 0)
			{
				ExpandPool(itemName);
			}
			_avaliableIndex7.Peek().SetActive(true);
			return _avaliableIndex7.Dequeue();
		}
        else if (itemName == "Energy_FlyPoint")
        {
            if (_avaliableIndex8.Count <= 0)
            {
                ExpandPool(itemName);
            }
            _avaliableIndex8.Peek().SetActive(true);
            return _avaliableIndex8.Dequeue();
        }
		else if(itemName == "Barrier_ShuZhi05")
		{
			if(_avaliableIndex9.Count <= 0)
			{
				ExpandPool(itemName);
			}
			_avaliableIndex9.Peek().SetActive(true);
			return _avaliableIndex9.Dequeue();
		}
		else if(itemName == "Enemy_Spider")
		{
			if(_avaliableIndex10.Count <= 0)
			{
				ExpandPool(itemName);
			}
			_avaliableIndex10.Peek().SetActive(true);
			return _avaliableIndex10.Dequeue();
		}
		
		// Names not listed above fall through to here.
		return null;
	}
}
