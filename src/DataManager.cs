/*
 * Turns map XML text into MapItem records: readXMLbyInfo picks the child elements whose mapType
 * attribute matches the request and hands each inner element's name attribute and text to
 * AnalysisMapItem. The results are stored in MapItemList_Read. SetMapItem builds the same kind of
 * record from a scene Transform's name and local transform values.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Globalization;

using System.Xml;

public class DataManager : MonoBehaviour {
	private DataManager(){

	}
	private static DataManager _instance = new DataManager();

	public static DataManager GetInstance(){
		return _instance;
	}

	public int score;

	public ArrayList MapItemList_Read = new ArrayList();
	public ArrayList MapItemList_Write = new ArrayList();

	public void readXMLbyInfo(string mapType,string text){
		// The list is cleared first, so each call replaces earlier results rather than appending
		// to them.
		MapItemList_Read.Clear();
		XmlDocument xmldoc = new XmlDocument ();
		xmldoc.XmlResolver = null;
		XmlReaderSettings settings = new XmlReaderSettings ();
		settings.IgnoreComments = true;//忽略文档里面的注释
		Debug.Log (text);
		xmldoc.Load (XmlReader.Create (new System.IO.StringReader (text), settings));
		// 得到根节点objects的子节点
		XmlNodeList xmlNodeList = xmldoc.SelectSingleNode("objects").ChildNodes;
		foreach (XmlElement ms in xmlNodeList) { 
			//获取属性 
			if(ms.GetAttribute("mapType") == mapType.ToString()){
				// 遍历该节点的所有子节点
				foreach (XmlElement fx in ms.ChildNodes) {
					MapItemList_Read.Add(AnalysisMapItem(mapType,fx.GetAttribute("name"),fx.InnerText));
				}
			}
		}
	}
	private  MapItem AnalysisMapItem(string mapType,string itemInfo,string pos){
		MapItem _mapItem = new MapItem ();
		// The type is the text before the first underscore; for example "Tree_3" gives type
		// "Tree", while the name keeps the full "Tree_3".
		string[] infoSplit = itemInfo.Split ('_');
		_mapItem.itemType = infoSplit [0];
		_mapItem.itemName = itemInfo;

		// The text must hold at least nine comma-separated numbers: values 0-2 are position, 3-5
		// are Euler rotation and 6-8 are scale. Invariant culture makes '.' the decimal point in
		// every locale.
		string[] posSplit = pos.Split (',');
		_mapItem.itemPostion = new Vector3 (float.Parse(posSplit[0], CultureInfo.InvariantCulture),float.Parse(posSplit[1], CultureInfo.InvariantCulture),float.Parse(posSplit[2], CultureInfo.InvariantCulture));
		_mapItem.itemRotation = new Vector3 (float.Parse(posSplit[3], CultureInfo.InvariantCulture),float.Parse(posSplit[4], CultureInfo.InvariantCulture),float.Parse(posSplit[5], CultureInfo.InvariantCulture));
		_mapItem.itemScale = new Vector3 (float.Parse(posSplit[6], CultureInfo.InvariantCulture),float.Parse(posSplit[7], CultureInfo.InvariantCulture),float.Parse(posSplit[8], CultureInfo.InvariantCulture));
		return _mapItem;
	}


	

	/// <summary>
	/// Unlike AnalysisMapItem, the name keeps only the second segment, so "Tree_3" gives type
	/// "Tree" and name "3". The values are local, so they are relative to the parent.
	/// </summary>
	private MapItem SetMapItem(Transform _transform){
		MapItem _item = new MapItem ();
		string[] res = _transform.name.Split ('_');
		_item.itemType = res[0];
		_item.itemName=res[1];
		_item.itemPostion = _transform.localPosition;
		_item.itemRotation = _transform.localEulerAngles;
		_item.itemScale = _transform.localScale;
		return _item;
	}
}
