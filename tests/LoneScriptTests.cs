// Jobs 16 to 18, whose scripts the scene does not use: the leaf, the 3D launch and the SDK settings.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class LoneScriptTests : SceneTest {
	[Fact]
	public void TheLeafPlaysWhileAPlayerIsInside() {
		// The leaf has a trigger sphere and the player a rigidbody; with gravity at zero, the
		// player stays where it is placed.
		GameObject leaf = new GameObject("Leaf");
		leaf.AddComponent<LeafPlayAnim>();
		Animator animator = leaf.AddComponent<Animator>();
		leaf.AddComponent<SphereCollider>().isTrigger = true;
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<Rigidbody>();
		player.AddComponent<SphereCollider>();
		Physics.gravity = Vector3.zero;
		// Both spheres have Unity's default radius 0.5, so at 0.5 apart they overlap and the leaf
		// plays; at 3 apart they do not, and it stops.
		player.transform.position = new Vector3(0.5f, 0, 0);
		Host.Frame(Frame);
		Assert.True(animator.GetBool("IsPlayed"));
		player.transform.position = new Vector3(3, 0, 0);
		Host.Frame(Frame);
		Assert.False(animator.GetBool("IsPlayed"));
	}

	/// <summary>
	/// Builds a 3D body with a pointer and a 0.5 s death effect, then runs one frame for its
	/// start-up; oldGravity is the gravity the launch test expects back.
	/// </summary>
	static PlayerControl Body3D() {
		GameObject body = new GameObject("Body");
		body.AddComponent<Rigidbody>();
		body.AddComponent<Animator>();
		body.AddComponent<SphereCollider>();
		body.AddComponent<SpriteRenderer>();
		PlayerControl control = body.AddComponent<PlayerControl>();
		control.MaxPower = 800;
		control.oldGravity = new Vector3(0, -9.81f, 0);
		control.pointer = new GameObject("Pointer");
		control.deadFx = new GameObject("deadFx");
		control.deadFx.AddComponent<ParticleSystem>().duration = 0.5f;
		Host.Frame(Frame);
		return control;
	}

	[Fact]
	public void The3DBodyLaunchesAlongTheDragFromItsPoint() {
		PlayerControl control = Body3D();
		Assert.Equal(Vector3.zero, Physics.gravity);
		GameObject point = new GameObject("Point");
		point.transform.SetParent(control.transform);
		FlyPoint fly = point.AddComponent<FlyPoint>();
		fly.outCircle = new GameObject("outCircle");
		fly.HoldFX = new GameObject("HoldFX");
		fly.HoldFX.AddComponent<ParticleSystem>();
		control.setFlyPoint(point);

		// Gravity is put back so the test can see a press zero it again while the body is held.
		Physics.gravity = control.oldGravity;
		Host.Mouse(new Vector3(100, 100, 0), true);
		Host.Frame(Frame);
		Assert.Equal(Vector3.zero, Physics.gravity);
		// The drag from (100,100) to (70,60) gives press minus pointer (30,40), 50 pixels; the
		// push it adds is (1.2,1.6), 0.04 per pixel.
		Host.Mouse(new Vector3(70, 60, 0), true);
		Host.Frame(Frame);
		// Any velocity already present while aiming is subtracted, so only the launch's push is
		// compared.
		Vector3 aiming = control.GetComponent<Rigidbody>().velocity;
		Host.Mouse(new Vector3(70, 60, 0), false);
		Host.Frame(Frame);
		Vector3 push = control.GetComponent<Rigidbody>().velocity - aiming;
		Assert.Equal(1.2, push.x, 3);
		Assert.Equal(1.6, push.y, 3);
		Assert.Equal(control.oldGravity, Physics.gravity);
		// After the launch, gravity is restored and no jump is open until a point is held; a frame
		// later the old point is destroyed.
		Assert.False(control.CanJump);
		Host.Frame(Frame);
		Assert.True(point == null);

		// A press in flight is no launch when a new point is handed in before its release; from
		// that point, one without a FlyPoint, the next drag launches.
		Host.Mouse(new Vector3(100, 100, 0), true);
		Host.Frame(Frame);
		control.setFlyPoint(new GameObject("Rock"));
		Host.Mouse(new Vector3(100, 100, 0), false);
		Host.Frame(Frame);
		Assert.True(control.CanJump);
		Host.Mouse(new Vector3(100, 100, 0), true);
		Host.Frame(Frame);
		// This drag, from (100,100) to (100,0), gives press minus pointer (0,100), an upward push
		// of 4 at the same rate.
		Host.Mouse(new Vector3(100, 0, 0), true);
		Host.Frame(Frame);
		Host.Mouse(new Vector3(100, 0, 0), false);
		Host.Frame(Frame);
		Assert.False(control.CanJump);
		Assert.True(control.GetComponent<Rigidbody>().velocity.y > 3);
	}

	[Fact]
	public void AnEnemyKills3DBodyWhichGoesWhenItsEffectEnds() {
		PlayerControl control = Body3D();
		GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
		// The enemy's trigger sits at the origin with the body, so the first frame kills it.
		enemy.AddComponent<SphereCollider>().isTrigger = true;
		Host.Frame(Frame);
		Assert.True(control.isDead);
		Assert.Null(control.GetComponent<SpriteRenderer>());
		Assert.False(control.GetComponent<SphereCollider>().enabled);
		// 0.6 s outlasts the 0.5 s death effect, after which the body is gone.
		Host.Frame(0.6f);
		Assert.True(control == null);
	}

	/// <summary>
	/// Four empty meta-data entries and two activities, only the first with an orientation, so the
	/// test can see which ones change.
	/// </summary>
	const string Manifest = "<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\"><application>"
		+ "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"\" /><meta-data android:name=\"qqAppID\" android:value=\"\" />"
		+ "<meta-data android:name=\"mmpayAppId\" android:value=\"\" /><meta-data android:name=\"UMENG_CHANNEL\" android:value=\"\" />"
		+ "<activity android:name=\"Main\" android:screenOrientation=\"sensor\" /><activity android:name=\"Other\" /></application></manifest>";

	/// <summary>
	/// Joins Application.dataPath, Plugins, Android and the given parts into one path.
	/// </summary>
	static string Android(params string[] parts) {
		return Path.Combine(new[] { Application.dataPath, "Plugins", "Android" }.Concat(parts).ToArray());
	}

	/// <summary>
	/// Single fails if the key is missing or repeated, so each read also checks that the entry was
	/// neither dropped nor copied.
	/// </summary>
	static string Value(XmlDocument manifest, string key) {
		return manifest.GetElementsByTagName("meta-data").Cast<XmlElement>().Single(e => e.GetAttribute("android:name") == key).GetAttribute("android:value");
	}

	[Fact]
	public void AndroidConfigWritesTheManifestAndTheShareImage() {
		Directory.CreateDirectory(Android("assets"));
		File.WriteAllText(Android("AndroidManifest.xml"), Manifest);
		SDKUtil.AndriodConfig(new Texture2D(2, 2), "key", "wx", "wxs", "123", "qqs", "456", "mms", "title", "url", "1", "1", "LandscapeLeft");
		SDKUtil.AndriodConfigChannel("store");
		XmlDocument manifest = new XmlDocument();
		manifest.Load(Android("AndroidManifest.xml"));
		// The app key and channel are written as given, while the two numeric ids come back with
		// an a in front: 123 becomes a123.
		Assert.Equal(("key", "a123", "a456", "store"), (Value(manifest, "UMENG_APPKEY"), Value(manifest, "qqAppID"), Value(manifest, "mmpayAppId"), Value(manifest, "UMENG_CHANNEL")));
		// Still four entries, so values are changed in place, not added.
		Assert.Equal(4, manifest.GetElementsByTagName("meta-data").Count);
		XmlElement[] activities = manifest.GetElementsByTagName("activity").Cast<XmlElement>().ToArray();
		// LandscapeLeft is written as landscape on the first activity only; the second gains no
		// orientation.
		Assert.Equal("landscape", activities[0].GetAttribute("android:screenOrientation"));
		Assert.False(activities[1].HasAttribute("android:screenOrientation"));
		// The share image is written, and its first four bytes are the PNG signature.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Android("assets", "shareimg.jpg")).Take(4));
	}

	[Fact]
	public void AndroidConfigWithoutAShareImageLogsAnErrorAndWritesNone() {
		Directory.CreateDirectory(Android("assets"));
		File.WriteAllText(Android("AndroidManifest.xml"), Manifest);
		// Console.Error is captured to read the logged error, and it is put back in finally so
		// later tests write to the real stream.
		TextWriter console = Console.Error;
		StringWriter logged = new StringWriter();
		Console.SetError(logged);
		try {
			SDKUtil.AndriodConfig(null, "key", "wx", "wxs", "123", "qqs", "456", "mms", "title", "url", "1", "1", "Portrait");
		}
		finally {
			Console.SetError(console);
		}
		Assert.StartsWith("Error:", logged.ToString());
		Assert.False(File.Exists(Android("assets", "shareimg.jpg")));
	}

	[Fact]
	public void IOSConfigReplacesTheGivenLinesAndLeavesThoseWithoutAValue() {
		string header = Path.Combine(Application.dataPath, "Plugins", "iOS", "MyParameters.h");
		Directory.CreateDirectory(Path.GetDirectoryName(header));
		File.WriteAllText(header, "NSString *umengAppKey = @\"\";\nNSString *weixinAppId = @\"old\";\nNSString *weixinAppSecret = @\"old\";\nNSString *adsMogokey = @\"\";\n");
		// A non-empty value replaces a line's string; the empty string and null leave their lines
		// as they were.
		SDKUtil.IOSConfig("key", "", null, null, null, null, null, "mogo");
		Assert.Equal("NSString *umengAppKey = @\"key\";\nNSString *weixinAppId = @\"old\";\nNSString *weixinAppSecret = @\"old\";\nNSString *adsMogokey = @\"mogo\";\n", File.ReadAllText(header));
	}
}
