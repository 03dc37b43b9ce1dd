// Jobs 5 to 7, 14 and 15: map streaming, the level file, the pool, the enemies and the side decorations.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : SceneTest {
	/// <summary>
	/// Two maps with three item kinds; each item's nine numbers are position, rotation and scale,
	/// three apiece.
	/// </summary>
	const string Level = "<objects><map mapType=\"1-2\"><item name=\"Enemy_Bat\">0,1.5,2,0,90,0,1,2,3</item>"
		+ "<item name=\"Energy_FlyPoint\">1,2,0,0,0,0,1,1,1</item></map>"
		+ "<map mapType=\"2-2\"><item name=\"Barrier_ShuZhi01\">0,0,0,0,0,0,1,1,1</item></map></objects>";

	[Fact]
	public void TheLevelTextGivesTheItemsOfOneMapTypeOnly() {
		DataManager data = DataManager.GetInstance();
		// Only the items of the named map type are read, in file order: two for 1-2, one for 2-2
		// and none for an absent type.
		data.readXMLbyInfo("1-2", Level);
		Assert.Equal(2, data.MapItemList_Read.Count);
		MapItem bat = (MapItem)data.MapItemList_Read[0];
		Assert.Equal(("Enemy", "Enemy_Bat"), (bat.itemType, bat.itemName));
		Assert.Equal(new Vector3(0, 1.5f, 2), bat.itemPostion);
		Assert.Equal(new Vector3(0, 90, 0), bat.itemRotation);
		Assert.Equal(new Vector3(1, 2, 3), bat.itemScale);

		data.readXMLbyInfo("2-2", Level);
		Assert.Equal("Barrier_ShuZhi01", Assert.Single(data.MapItemList_Read.Cast<MapItem>()).itemName);
		data.readXMLbyInfo("4-1", Level);
		Assert.Empty(data.MapItemList_Read);

		// The file's dotted decimals read the same where the device writes "1,5".
		CultureInfo device = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		device.NumberFormat.NumberDecimalSeparator = ",";
		device.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = device;
		// The current culture is put back in finally, so no later test parses under it.
		try {
			data.readXMLbyInfo("1-2", Level);
		}
		finally {
			CultureInfo.CurrentCulture = before;
		}
		Assert.Equal(new Vector3(0, 1.5f, 2), ((MapItem)data.MapItemList_Read[0]).itemPostion);
	}

	[Fact]
	public void TheShippedLevelFileHoldsAPointInEveryMapTypeThatCanBePicked() {
		// Map.xml is read from the build output; map types 1-2 to 1-5, 2-2 to 2-8 and 3-2 to 3-7
		// must each hold an Energy_FlyPoint.
		string level = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Map.xml"));
		foreach ((int kind, int last) in new[] { (1, 5), (2, 8), (3, 7) }) {
			for (int i = 2; i <= last; i++) {
				DataManager.GetInstance().readXMLbyInfo(kind + "-" + i, level);
				Assert.Contains(DataManager.GetInstance().MapItemList_Read.Cast<MapItem>(), item => item.itemName == "Energy_FlyPoint");
			}
		}
	}

	[Fact]
	public void TheMapStreamsAChunkPerBandAndHandsBackWhatFallsBelow() {
		Scene scene = new Scene();
		scene.Wait(Frame);
		// Bands are 11.34 high, so at start one point stands at y 0 and another at 11.34.
		Assert.Contains(ActiveMap(scene), o => IsPointAt(o, 0, 0));
		Assert.Contains(ActiveMap(scene), o => IsPointAt(o, 0, 11.34f));
		GameObject first = ActiveMap(scene).Find(o => IsPointAt(o, 0, 0));

		// With the camera at 12, a chunk with a point at 18.68 appears, and the point at 0 is
		// deactivated and put back in the pool's list.
		scene.camera.transform.position = new Vector3(0, 12, -10);
		scene.Wait(Frame);
		Assert.Contains(ActiveMap(scene), o => o.name.StartsWith("Energy_FlyPoint") && Math.Abs(o.transform.position.y - 18.68f) < 0.01f);
		Assert.False(first.activeSelf);
		Assert.Contains(first, scene.map.GetComponent<EnemyPool>()._avaliableIndex8);

		scene.camera.transform.position = new Vector3(0, 30, -10);
		scene.Wait(0.5f);
		// At camera y 30, nothing active stays below 30 - 11.34 = 18.66.
		Assert.DoesNotContain(ActiveMap(scene), o => o.transform.position.y < 30 - 11.34f);
	}

	[Fact]
	public void ThePoolHandsOutTakesBackAndDestroysItsObjects() {
		Scene scene = new Scene();
		EnemyPool pool = scene.map.GetComponent<EnemyPool>();
		// Gain hands out an active object, a new one while none is free; Recyle deactivates it,
		// and the next Gain returns that same one; an unknown name gives null.
		GameObject bat = pool.Gain("Enemy_Bat");
		Assert.True(bat.activeSelf);
		Assert.NotSame(bat, pool.Gain("Enemy_Bat"));
		pool.Recyle(bat);
		Assert.False(bat.activeSelf);
		Assert.Same(bat, pool.Gain("Enemy_Bat"));
		Assert.Null(pool.Gain("Enemy_Dragon"));

		pool.Recyle(bat);
		// RecyleAll empties the free list and destroys its objects, which Unity carries out at the
		// end of the frame, so bat reads as null only after a wait.
		pool.RecyleAll();
		Assert.Empty(pool._avaliableIndex5);
		scene.Wait(Frame);
		Assert.True(bat == null);
	}

	[Fact]
	public void EnemiesBlinkAboutOnceASecondAndTheMovingOneTweensSidewaysUntilItIsGone() {
		Scene scene = new Scene();
		Animator eyes = Gain(scene, "Enemy_Bat", new Vector3(0, 40, 0)).transform.FindChild("Eyes1").GetComponent<Animator>();
		// -1 marks the blink value unset; it stays so through 0.9 s and holds a value from 0 to 10
		// by 1.1 s.
		eyes.SetInteger("ChangeClose", -1);
		GameObject bee = Gain(scene, "Enemy_Mifeng", new Vector3(2, 40, 0));
		bee.GetComponent<EnemysControl>().moveTimeCold = 9;
		bee.GetComponent<EnemysControl>().moveDis = 1.5f;
		scene.Wait(0.9f);
		Assert.Equal(-1, eyes.GetInteger("ChangeClose"));
		scene.Wait(0.2f);
		Assert.InRange(eyes.GetInteger("ChangeClose"), 0, 10);

		// The bee waits 9 s between moves: at 9.1 s it moves by an iTween, by 17.1 s it has gone
		// from x 2 to 3.5, and by 21.1 s it is destroyed.
		scene.Wait(8);
		Assert.True(bee.GetComponent<Animator>().GetBool("isMove"));
		Assert.NotNull(bee.GetComponent<iTween>());
		scene.Wait(8);
		Assert.Equal(3.5, bee.transform.position.x, 2);
		scene.Wait(4);
		Assert.True(bee == null);
	}

	[Fact]
	public void TheSpiderMovesUpAndDownTurningAtFive() {
		Scene scene = new Scene();
		Transform spider = Gain(scene, "Enemy_Spider", new Vector3(-2, 40, 0)).transform.FindChild("Spider");
		scene.Wait(1);
		// After 1 s the spider is near y 2; by 3 s it has turned below 5, and by 8 s it heads up
		// again with its scale y at -1.
		Assert.Equal(2, spider.localPosition.y, 1);
		scene.Wait(2);
		Assert.Equal(-1, spider.GetComponent<SpiderMove>().isUp);
		Assert.True(spider.localPosition.y < 5);
		scene.Wait(5);
		Assert.Equal(1, spider.GetComponent<SpiderMove>().isUp);
		Assert.Equal(-1, spider.localScale.y);

		// A long frame carries one past the edge; it turns once and comes back.
		spider = Gain(scene, "Enemy_Spider", new Vector3(2, 40, 0)).transform.FindChild("Spider");
		scene.Wait(2);
		// A 1 s frame carries this spider past 5; half a second later it is heading down and back
		// under 5.5.
		Host.Frame(1);
		scene.Wait(0.5f);
		Assert.Equal(-1, spider.GetComponent<SpiderMove>().isUp);
		Assert.True(spider.localPosition.y < 5.5f);
	}

	[Fact]
	public void SideDecorationsComeThreeABandAheadAndTheOldestGoFromTheFourthBand() {
		Scene scene = new Scene();
		Transform decorations = scene.preview.transform;
		scene.Wait(Frame);
		Assert.Equal(3, decorations.childCount);
		for (int band = 1; band <= 3; band++) {
			scene.camera.transform.position = new Vector3(0, band * 11.34f + 1, -10);
			scene.Wait(Frame);
		}
		// Three decorations at start and nine after three more bands, all within y 19.38 to 48.66,
		// that is 2 × 11.34 - 3.3 to 4 × 11.34 + 3.3.
		Assert.Equal(9, decorations.childCount);
		for (int i = 0; i < 9; i++) {
			Assert.InRange(decorations.GetChild(i).position.y, 2 * 11.34f - 3.3f, 4 * 11.34f + 3.3f);
		}
	}
}
