/*
 * Build-time helpers that patch platform project files with SDK keys. The Android path loads
 * Plugins/Android/AndroidManifest.xml, rewrites matching meta-data values and activity
 * orientations, saves the file, and writes a share image into the Android assets. The iOS path
 * reads Plugins/iOS/MyParameters.h line by line, replaces marked NSString declarations, and writes
 * the text back with saveFile.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Xml;

public class SDKUtil {
	public static void AndriodConfig(
		Texture2D shareimg,
		String umengAppKey,         
		String weixinAppId,         
		String weixinAppSecret,         
		
		String qqAppId,        
		String qqAppSecret,         
		
		String mmpayAppId,         
		String mmpayAppSecret,         
		
		String shareTitle,         
		String shareUrl,        
		String shareUseQQ,         
		String shareUseWeixin,   
		String orientationStr
	){
		// For example, "LandscapeLeft" and "AutoRotation" become "landscape", any value containing
		// "Portrait" becomes "portrait", and any other value is written unchanged.
		if (orientationStr.Contains("Landscape") || orientationStr.Contains("AutoRotation")) {
			orientationStr = "landscape";
		}
		
		if (orientationStr.Contains("Portrait")) {
			orientationStr = "portrait";
		}
		
		
		String androidmanifestPath =Application.dataPath + "/Plugins/Android/AndroidManifest.xml";
		
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (androidmanifestPath);
		
		
		XmlNodeList nodes = xmlDoc.GetElementsByTagName("meta-data");
		
		// Each meta-data element is matched on its qualified android:name attribute. Names not
		// listed keep their value, and keys missing from the manifest are not added.
		foreach (XmlElement  Node in nodes){
			
			if(Node.GetAttribute("android:name")
				=="UMENG_APPKEY"){
				Node.SetAttribute("android:value",umengAppKey);
			}
			else if(Node.GetAttribute("android:name")
				=="weixinAppID"){
				Node.SetAttribute("android:value",weixinAppId);
			}
			else if(Node.GetAttribute("android:name")
				=="weixinAppSecret"){
				Node.SetAttribute("android:value",weixinAppSecret);
			}
			else if(Node.GetAttribute("android:name")
				=="qqAppID"){
				// Two IDs are stored with a leading "a", e.g. "12345" becomes "a12345".
				Node.SetAttribute("android:value","a"+qqAppId);
			}
			else if(Node.GetAttribute("android:name") 
			        =="qqAppSecret"){
				Node.SetAttribute("android:value",qqAppSecret);
			}
			else if(Node.GetAttribute("android:name")           
			        =="mmpayAppId"){
				Node.SetAttribute("android:value","a"+mmpayAppId);
			}
			else if(Node.GetAttribute("android:name") 
			        =="mmpayAppSecret"){
				Node.SetAttribute("android:value",mmpayAppSecret);
			}
			else if(Node.GetAttribute("android:name") 
			        =="UMENG_SHARETITLE"){
				Node.SetAttribute("android:value",shareTitle);
			}
			else if(Node.GetAttribute("android:name") 
			        =="UMENG_SHAREURL"){
				Node.SetAttribute("android:value",shareUrl);
			}
			else if(Node.GetAttribute("android:name") 
			        =="UMENG_SHAREQQ"){
				Node.SetAttribute("android:value",shareUseQQ);
			}
			else if(Node.GetAttribute("android:name") 
			        =="UMENG_SHAREWEIXIN"){
				Node.SetAttribute("android:value",shareUseWeixin);
			}
		}
		
		XmlNodeList activityNodes = xmlDoc.GetElementsByTagName("activity");
		
		foreach (XmlElement activityNode in activityNodes) {
			// Only activities that already declare an orientation are changed.
			if (activityNode.HasAttribute("android:screenOrientation")) {
				activityNode.SetAttribute ("android:screenOrientation", orientationStr);
			}
		}
		
		// Saving overwrites the manifest in place.
		xmlDoc.Save (androidmanifestPath);
		
		if (shareimg != null) {
			String filedir=Application.dataPath + "/Plugins/Android/assets/shareimg.jpg";    
			// EncodeToPNG needs a readable texture; the PNG bytes are written to shareimg.jpg and
			// replace any existing file.
			byte[] png = shareimg.EncodeToPNG();
			BinaryWriter w = new BinaryWriter(new FileStream(filedir, FileMode.Create));  
			w.Write(png);  
			w.Flush();  
			w.Close();
			Debug.Log ("commit succuss");
		}
		else {
			Debug.LogError("请先把要分享的图片设置成readable，然后拖到EasySDK的shareimg");
		}
		
	}
	
	
	/// <summary>
	/// Sets the value of the channel meta-data entry only and leaves the rest of the manifest as
	/// loaded.
	/// </summary>
	public static void AndriodConfigChannel(String channel){
		String androidmanifestPath =Application.dataPath + "/Plugins/Android/AndroidManifest.xml";
		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.Load (androidmanifestPath);
		XmlNodeList nodes = xmlDoc.GetElementsByTagName("meta-data");
		foreach (XmlElement  Node in nodes) 
		{ 
			if(Node.GetAttribute("android:name")=="UMENG_CHANNEL")
			{
				Node.SetAttribute("android:value",channel);
			}
		}
		xmlDoc.Save(androidmanifestPath);
	}
	
	
	public static void IOSConfig(
		String umengAppKey,         
		String weixinAppId,         
		String weixinAppSecret,         
		
		String qqAppId,        
		String qqAppSecret,         
		
		String shareTitle,         
		String shareUrl,        
		
		String adsMogoKey
	)
	{

		string path = Application.dataPath + "/Plugins/iOS/MyParameters.h";
		// The whole file is read into memory before saveFile truncates and rewrites it at the same
		// path.
		saveFile (path, readIOSFile (path, umengAppKey, weixinAppId, weixinAppSecret,  qqAppId,  qqAppSecret,  shareTitle,  shareUrl, adsMogoKey));

		
	}

	public static string readIOSFile(string path, String umengAppKey,
		String weixinAppId,         
		String weixinAppSecret,         
		
		String qqAppId,        
		String qqAppSecret,         
		
		String shareTitle,         
		String shareUrl,        
		String adsMogoKey){

		string s=string.Empty;
		StreamReader sr = File.OpenText (path);
		String input;
		// Every line is kept. A line containing a marker such as "*shareTitle" is replaced by a
		// complete declaration when the matching value is non-empty, e.g. shareTitle "Jump" gives
		// NSString *shareTitle = @"Jump";. Null or empty values leave the line as it was.
		while ((input = sr.ReadLine ()) != null) { 
			
			if(input.Contains("*umengAppKey") && umengAppKey!=null && umengAppKey != string.Empty){

				input = "NSString *umengAppKey = @\""+umengAppKey+"\";";
			}

			if(input.Contains("*weixinAppId") && weixinAppId!=null && weixinAppId != string.Empty){
				input = "NSString *weixinAppId = @\""+weixinAppId+"\";";
			}


			if(input.Contains("*weixinAppSecret") && weixinAppSecret!=null && weixinAppSecret != string.Empty){
				input = "NSString *weixinAppSecret = @\""+weixinAppSecret+"\";";
			}

			if(input.Contains("*qqAppId") && qqAppId!=null && qqAppId != string.Empty){
				input = "NSString *qqAppId = @\""+qqAppId+"\";";
			}

			if(input.Contains("*qqAppSecret") && qqAppSecret!=null && qqAppSecret != string.Empty){
				input = "NSString *qqAppSecret = @\""+qqAppSecret+"\";";
			}

			if(input.Contains("*shareTitle") && shareTitle!=null && shareTitle != string.Empty){
				input = "NSString *shareTitle = @\""+shareTitle+"\";";
			}

			if(input.Contains("*shareUrl") && shareUrl!=null && shareUrl != string.Empty){
				input = "NSString *shareUrl = @\""+shareUrl+"\";";
			}

			if(input.Contains("*adsMogokey") && adsMogoKey!=null && adsMogoKey != string.Empty){
				input = "NSString *adsMogokey = @\""+adsMogoKey+"\";";
			}

			// Lines are rejoined with "\n", so the result ends with a newline whatever line
			// endings the file had.
			s= s+input+"\n";
			
		}
		sr.Close();
		sr.Dispose();
		
		return s;
		
	}
	
	public static void saveFile(string path, string text){
		
		// FileMode.Create truncates an existing file, so the text fully replaces the previous
		// contents.
		StreamWriter sw = new StreamWriter (new FileStream (path, FileMode.Create, FileAccess.Write));
		sw.Write (text);
		sw.Flush ();
		sw.Close ();
		
	}
}
