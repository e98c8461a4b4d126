/*
 * Drives the scripts the way the program does, through Host.Step, which loads a scene by name or
 * clicks a button, runs the queued next-frame actions and returns the printed screens. The tests
 * then check that text, the PlayerPrefs values and the loaded scene's objects. PlayerPrefs,
 * SceneManager and Host.aspect are static and outlive each test, so tests run one at a time and
 * set up the keys, inventory or aspect they depend on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the scripts through the host's step, as the program does.
public class GameTests {
	/// <summary>
	/// An unset or empty inventory comes back as an empty array.
	/// </summary>
	static string[] Inventory() => PlayerPrefsX.GetStringArray("inventory");

	/// <summary>
	/// PlayerPrefs stay in memory for the whole run, so each test that counts keys or items first
	/// sets its own starting values.
	/// </summary>
	static void Reset(int keys) {
		PlayerPrefs.SetInt("keyCount", keys);
		PlayerPrefsX.SetStringArray("inventory", new string[0]);
	}

	[Fact]
	public void ClassicSpinSpendsAKeyAndShowsTheSavedItem() {
		Reset(2);
		Host.Step("classic");
		// The click's queued animation event runs inside the same step, so the returned screen
		// already shows the spun result.
		string screen = Host.Step("spin");
		Assert.Contains("keyText: 1\n", screen);
		Assert.EndsWith("buttons: confirm back\n", screen);
		string saved = Assert.Single(Inventory());
		// The label is the saved name up to its first '-': a saved "a-b" shows "a".
		Assert.Contains("recieveText: " + saved.Split('-')[0] + "\n", screen);
		var names = Resources.LoadAll("CLASSIC", typeof(Sprite)).Select(s => s.name).ToList();
		Transform slider = GameObject.Find("translatePanel").transform;
		// The DOTween stub finishes a move at once, so the slider is already at its end: the item
		// at index 2 expects x = -150.
		Assert.Equal(-75 * names.IndexOf(saved), slider.localPosition.x);

		screen = Host.Step("confirm");
		Assert.DoesNotContain("recieveText", screen);
		Assert.EndsWith("buttons: spin confirm back\n", screen);
		Assert.Equal(0, slider.localPosition.x);
		Host.Step("back");
		Assert.Equal(Host.Menu, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ClassicSpinWithNoKeysChangesNothing() {
		Reset(0);
		Host.Step("classic");
		Assert.Contains("notEnoughKeyText: not enough keys\n", Host.Step("spin"));
		Assert.Empty(Inventory());
		Assert.Equal(0, PlayerPrefs.GetInt("keyCount"));
	}

	[Theory]
	[InlineData(3f / 4, "fourbythree")]
	[InlineData(9f / 16, "other")]
	public void ClassicBackgroundFollowsTheScreen(float aspect, string background) {
		// Background reads Host.aspect while the scene is built, so it is set before the step and
		// reset to 9/16 before the assert.
		Host.aspect = aspect;
		Host.Step("classic");
		Host.aspect = 9f / 16;
		Assert.Equal(background, GameObject.Find("Canvas").GetComponent<Image>().sprite.name);
	}

	[Theory]
	[InlineData("aviator", "openCrate", "hidePanel", "menuClicked")]
	[InlineData("biker", "spin", "confirm", "back")]
	[InlineData("desperado", "spin", "confirm", "back")]
	public void CrateShowsOneItemAndKeepsIt(string scene, string open, string keep, string back) {
		Reset(0);
		Host.Step(scene);
		Host.Step(open);
		string label = GameObject.Find("recieveText").GetComponent<Text>().text;
		// Each panel's child Text holds its sprite's name, so exactly one panel should match the
		// shown label.
		GameObject panel = SceneManager.objects.Single(o => o.name.StartsWith("Panel (") && o.GetComponentInChildren<Text>().text == label);
		Assert.Same(panel.GetComponent<Image>().sprite, GameObject.Find("recieveImage").GetComponent<Image>().sprite);

		Host.Step(keep);
		Assert.Equal(new[] { label }, Inventory());
		Assert.Null(GameObject.Find("recievePanel"));
		Host.Step(back);
		Assert.Equal(Host.Menu, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void InventoryShowsEachSavedItem() {
		// The inventory test uses the first ALL sprite whose name has a '-', and First throws if
		// there is none.
		string item = Resources.LoadAll("ALL", typeof(Sprite)).Select(s => s.name).First(n => n.Contains("-"));
		PlayerPrefsX.SetStringArray("inventory", new[] { item, "Nothing" });
		Host.Step("inventory");
		GameObject[] panels = GameObject.Find("holderPanel").transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
		Assert.Equal(new[] { item.Split('-')[0], "Nothing" }, panels.Select(p => p.GetComponentInChildren<Text>().text));
		Assert.Equal(item, panels[0].GetComponent<Image>().sprite.name);
		Assert.Null(panels[1].GetComponent<Image>().sprite);
		Host.Step("menu");
		Assert.Equal(Host.Menu, SceneManager.GetActiveScene().name);
	}

	[Theory]
	[InlineData(3f / 4, 4)]
	[InlineData(9f / 16, 3)]
	public void InventoryColumnsFollowTheScreen(float aspect, int columns) {
		Host.aspect = aspect;
		Host.Step("inventory");
		Host.aspect = 9f / 16;
		Assert.Equal(columns, GameObject.Find("holder").GetComponent<GridLayoutGroup>().constraintCount);
	}

	[Fact]
	public void EachAdvertGivesFiveKeys() {
		Reset(0);
		var log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		// Each round should add five keys and one more logged "VideoOpened": 5 and 1, then 10 and
		// 2.
		foreach (int keys in new[] { 5, 10 }) {
			// The ad scene goes back to the menu within one step, so its screen is printed before
			// the menu's.
			Assert.Contains("adText: advert is loading\n", Host.Step("ad"));
			Assert.Equal(keys, PlayerPrefs.GetInt("keyCount"));
			Assert.Equal(keys / 5, log.ToString().Split("VideoOpened").Length - 1);
			Assert.Equal(Host.Menu, SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void AdvertThatFailsToLoadGivesNoKey() {
		Reset(3);
		// With this set, the stub's queued load fails with "No fill". The finally block clears it
		// so later adverts load.
		System.Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
		try {
			string screen = Host.Step("ad");
			Assert.Contains("adText: advert failed to load\n", screen);
			Assert.EndsWith("buttons: close\n", screen);
			Host.Step("close");
		} finally {
			System.Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
		}
		Assert.Equal(3, PlayerPrefs.GetInt("keyCount"));
		Assert.Equal(Host.Menu, SceneManager.GetActiveScene().name);
	}
}
