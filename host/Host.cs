// Example host: does Unity's part for the scripts in src/, no more. It builds each scene's objects as
// the Unity scene would hold them, starts the scripts, clicks the buttons typed on standard input,
// runs the next frame's queue (animation events, coroutines, advert callbacks) and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
	// The menu scene that the scripts go back to; it has no script in src/.
	public const string Menu = "pubg";
	public static float aspect = 9f / 16f;

	static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> {
		[Menu] = () => { },
		["classic"] = Classic,
		["aviator"] = () => Crate<aviatorController>("openCrate", "hidePanel", "menuClicked"),
		["biker"] = () => Crate<bikerController>("spin", "confirm", "back"),
		["desperado"] = () => Crate<desperadoController>("spin", "confirm", "back"),
		["inventory"] = Inventory,
		["ad"] = Ad,
	};

	public static void Main(string[] args) {
		Console.Write(Step(args.Length > 0 ? args[0] : Menu));
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.Write(Step(line));
		}
	}

	// A scene's name loads that scene; any other line clicks the shown, enabled button of that name.
	// A scene that loads and is left in the same step has its screen printed too.
	public static string Step(string line) {
		string screens = "";
		bool unseen = scenes.ContainsKey(line);
		if (unseen) {
			Load(line);
		} else {
			Clickable().FirstOrDefault(o => o.name == line)?.GetComponent<Button>().onClick.Invoke();
		}
		while (SceneManager.requested != null || SceneManager.pending.Count > 0) {
			if (SceneManager.requested != null) {
				screens += unseen ? Screen() : "";
				unseen = true;
				Load(SceneManager.requested);
			} else {
				SceneManager.pending.Dequeue()();
			}
		}
		Send("Update");
		return screens + Screen();
	}

	static void Load(string name) {
		Send("OnDestroy");
		SceneManager.objects.Clear();
		SceneManager.pending.Clear();
		SceneManager.requested = null;
		SceneManager.active = new Scene { name = name };
		scenes[name]();
		Send("Start");
	}

	static void Send(string message) {
		foreach (GameObject o in SceneManager.objects.ToArray()) {
			if (o.activeInHierarchy) {
				o.SendMessage(message);
			}
		}
	}

	static IEnumerable<GameObject> Clickable() {
		return SceneManager.objects.Where(o => o.activeInHierarchy && o.GetComponent<Button>()?.enabled == true);
	}

	static string Screen() {
		string screen = "== " + SceneManager.GetActiveScene().name + "\n";
		foreach (GameObject o in SceneManager.objects) {
			string text = o.GetComponent<Text>()?.text;
			if (o.activeInHierarchy && !string.IsNullOrEmpty(text)) {
				screen += o.name + ": " + text + "\n";
			}
		}
		return screen + "buttons: " + string.Join(" ", Clickable().Select(o => o.name)) + "\n";
	}

	static GameObject Make(string name, GameObject parent = null) {
		GameObject o = new GameObject(name);
		o.transform.SetParent(parent?.transform, false);
		return o;
	}

	static Text Label(string name, GameObject parent = null, string text = null) {
		Text label = Make(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	// An Image with a Text under it.
	static GameObject Panel(string name, GameObject parent, Sprite sprite = null, string label = null) {
		GameObject panel = Make(name, parent);
		panel.AddComponent<Image>().sprite = sprite;
		Label("Text", panel, label);
		return panel;
	}

	// A button calling the method of that name, or the given one, on the target's scripts.
	static Button Button(string name, GameObject target, string method = null) {
		Button button = Make(name).AddComponent<Button>();
		button.onClick.AddListener(() => target.SendMessage(method ?? name));
		return button;
	}

	// The holder panel holding the receive panel, its image and its text.
	static void Receive(dynamic script) {
		GameObject holder = Make("holderPanel");
		GameObject panel = Make("recievePanel", holder);
		GameObject image = Make("recieveImage", panel);
		image.AddComponent<Image>();
		script.holderPanel = holder;
		script.recievePanel = panel;
		script.recieveImage = image;
		script.recieveText = Label("recieveText", panel);
	}

	// A canvas with an Image, a camera at the host's screen and the two background sprites.
	static void Background(dynamic script) {
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<Image>();
		Camera camera = Make("Main Camera").AddComponent<Camera>();
		camera.aspect = aspect;
		script.canvas = canvas.AddComponent<Canvas>();
		script.camera1 = camera;
		script.fourbythree = new Sprite { name = "fourbythree" };
		script.other = new Sprite { name = "other" };
	}

	static void Classic() {
		GameObject translate = Make("translatePanel");
		GameObject items = Make("itemsPanel", translate);
		translatePanel slider = translate.AddComponent<translatePanel>();
		slider.itemsPanel = items;
		slider.anim = translate.AddComponent<Animator>();
		controller crate = items.AddComponent<controller>();
		crate.itemsPanel = items;
		crate.anim = items.AddComponent<Animator>();
		crate.anim.events["default animation"] = "decideItem";
		int count = Resources.LoadAll("CLASSIC", typeof(Sprite)).Length;
		for (int i = 0; i < count; i++) {
			Panel("Panel (" + i + ")", items);
		}
		foreach (string placeholder in new[] { "PLACE (1)", "HOLDER (1)", "PLACE", "HOLDER" }) {
			Panel(placeholder, items);
		}
		Receive(crate);
		crate.keyText = Label("keyText");
		crate.notEnoughKeyText = Label("notEnoughKeyText", null, "not enough keys").gameObject;
		crate.titleText = Label("titleText");
		Background(crate);
		crate.spinButton = Button("spin", items);
		Button("confirm", items);
		Button("back", items);
	}

	// The aviator, biker and desperado crates, which share their field names. Their panels are typed
	// in the Unity scene; here each holds a sprite of the crate's folder, labelled with its name.
	static void Crate<T>(string open, string keep, string back) where T : MonoBehaviour, new() {
		GameObject o = Make(typeof(T).Name);
		dynamic crate = o.AddComponent<T>();
		Animator anim = o.AddComponent<Animator>();
		anim.events["default"] = "pickItem";
		GameObject items = Make("itemsPanel");
		UnityEngine.Object[] sprites = Resources.LoadAll(SceneManager.GetActiveScene().name.ToUpper(), typeof(Sprite));
		for (int i = 0; i < sprites.Length; i++) {
			anim.events[(i + 1).ToString()] = "itemPicked";
			Panel("Panel (" + i + ")", items, (Sprite)sprites[i], sprites[i].name);
		}
		crate.anim = anim;
		crate.itemsPanel = items;
		Receive(crate);
		foreach (string method in new[] { open, keep, back }) {
			Button(method, o);
		}
	}

	static void Inventory() {
		GameObject o = Make("inventoryManager");
		inventoryManager inventory = o.AddComponent<inventoryManager>();
		inventory.panelPrefab = Panel("panelPrefab", null);
		inventory.holder = Make("holder");
		inventory.holder.AddComponent<GridLayoutGroup>();
		inventory.holderPanel = Make("holderPanel", inventory.holder);
		Background(inventory);
		Button("menu", o, "menuClicked");
	}

	static void Ad() {
		GameObject o = Make("adManager");
		adManager ad = o.AddComponent<adManager>();
		ad.adText = Label("adText");
		ad.closeButton = Button("close", o, "closeButtonVoid").gameObject;
		ad.closeButton.SetActive(false);
	}
}
