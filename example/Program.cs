// The engine's part, done plainly: builds the game's scenes in code as their scene files would hold
// them, runs the frames, and turns typed lines into a player's acts. Objects carry no art.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EVP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part from the console: Start resets the Host, registers three scene builders
/// and loads the menu, and Main then passes each typed line to Act until input ends. Act turns a
/// line into a key press, a trigger touch, a reflective method call or property set on a component,
/// a wait of whole frames, or a printout of active objects. It runs one frame of Step seconds after
/// each press, touch or key that succeeds. The scene builders create objects while the Host is
/// building, so nothing wakes until a builder returns and LoadScene wakes the active objects in
/// creation order.
/// </summary>
public static class Game {

	/// <summary>
	/// Game time of one frame, in seconds.
	/// </summary>
	public const float Step = 0.02f;

	/// <summary>
	/// Printed for an unknown act, a failed Press, or an argument that cannot be parsed or
	/// converted; none of these runs a frame.
	/// </summary>
	const string Usage = "Acts: Component.method [argument] | wait SECONDS | touch NAME | key KEYCODE | show";

	static void Main () {
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Act (line);
		}
	}

	/// <summary>
	/// Launches the game: the main menu, and its first frame.
	/// </summary>
	public static void Start () {
		// Restart drops every object and puts the scripts' static fields back, so Start can be
		// called again for a fresh launch, while saved prefs stay on disk.
		Host.Restart ();
		Host.RegisterScene ("mainMenuScene", MainMenu);
		Host.RegisterScene ("garageScene", Garage);
		Host.RegisterScene ("gameplayScene", Gameplay);
		Host.LoadScene ("mainMenuScene");
		// This first frame runs Start on each woken behaviour, then FixedUpdate and Update.
		Host.RunFrame (Step);
	}

	/// <summary>
	/// One of the player's acts; a press, a touch or a key takes one frame.
	/// </summary>
	public static void Act (string line) {
		// Splits once, so everything after the first word, inner spaces included, becomes one
		// argument; a blank line gives no words and returns below without a frame.
		string[] words = line.Trim ().Split (' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1].Trim () : null;
		try {
			switch (words.FirstOrDefault ()) {
			case null:
				return;
			case "show":
				Show ();
				return;
			case "wait":
				// Runs round(seconds / Step) frames with no act between them: "wait 1" runs 50
				// frames, "wait 0.5" runs 25, and zero or a negative time runs none. A missing
				// argument throws ArgumentNullException, which the catch below takes as an
				// ArgumentException.
				for (int frames = (int)Math.Round (float.Parse (argument, CultureInfo.InvariantCulture) / Step); frames > 0; frames--) {
					Host.RunFrame (Step);
				}
				return;
			case "key":
				// The key counts as down only during the frame run at the end of Act, because
				// RunFrame clears pressed keys as it ends.
				Host.PressKey (Enum.Parse<KeyCode> (argument));
				break;
			case "touch":
				// Named also returns inactive objects, and only the first of equal names, so a
				// touch on an object that is not active in the hierarchy is refused here.
				GameObject touched = Named (argument);
				if (touched == null || !touched.activeInHierarchy) {
					Console.WriteLine ("Nothing named " + argument + " to touch");
					return;
				}
				// Every component on the object that has OnTriggerEnter is called with no
				// argument; if none has it, an error is logged.
				touched.SendMessage ("OnTriggerEnter");
				break;
			default:
				if (!Press (words[0], argument)) {
					Console.WriteLine (Usage);
					return;
				}
				break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException) {
			Console.WriteLine (Usage);
			return;
		}
		Host.RunFrame (Step);
	}

	/// <summary>
	/// A button calls a public method of a component; a held touch button sets a property.
	/// </summary>
	static bool Press (string handler, string argument) {
		// Expects exactly Component.member; a handler with no dot, or with more than one, finds no
		// target and gives false.
		string[] names = handler.Split ('.');
		Component target = names.Length == 2 ? Find (names[0]) : null;
		if (target == null) {
			return false;
		}
		// A method is matched by name and parameter count alone: none without an argument, one
		// with it. Among overloads of the same count, the first one that reflection lists wins.
		MethodInfo method = target.GetType ().GetMethods ().FirstOrDefault (m => m.Name == names[1] && m.GetParameters ().Length == (argument == null ? 0 : 1));
		// Used only when no method of the wanted count exists, and only when an argument is given.
		PropertyInfo property = target.GetType ().GetProperty (names[1]);
		try {
			if (method != null) {
				// The text is converted in the invariant culture, so "1.5" fills a float parameter
				// with 1.5 whatever the locale. A text that does not convert throws before the
				// call and reaches Act's catch.
				method.Invoke (target, method.GetParameters ().Select (p => Convert.ChangeType (argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray ());
			} else if (property != null && property.CanWrite && argument != null) {
				property.SetValue (target, Convert.ChangeType (argument, property.PropertyType, CultureInfo.InvariantCulture));
			} else {
				return false;
			}
		} catch (TargetInvocationException e) {
			// The called method's own failure is logged and still counts as handled, so Act runs
			// the frame.
			Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
		}
		return true;
	}

	/// <summary>
	/// The first component of that type on an active object.
	/// </summary>
	public static Component Find (string typeName) {
		// Searches objects in creation order and each object's components in add order, matching
		// the type's short name without its namespace. Kept objects from earlier scenes stay at
		// the front of the list, so they are searched first.
		return Host.Objects.Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<Component> ()).FirstOrDefault (c => c.GetType ().Name == typeName);
	}

	public static GameObject Named (string name) {
		// When several objects share a name, such as the Body under each car, the earliest made is
		// returned.
		return Host.Objects.FirstOrDefault (o => o.name == name);
	}

	static void Show () {
		foreach (GameObject o in Host.Objects.Where (o => o.activeInHierarchy)) {
			// Transform is left out, as every object has one.
			IEnumerable<string> components = o.GetComponents<Component> ().Where (c => !(c is Transform)).Select (c => c.GetType ().Name + Values (c));
			Console.WriteLine (o.name + ": " + string.Join (", ", components));
		}
	}

	static string Values (Component c) {
		// Reads public instance fields, inherited ones too, and only the public properties the
		// type itself declares, which leaves out Component's gameObject, transform and name. Each
		// such property's getter runs, so reading MeshRenderer.materials here makes the renderer's
		// own copies.
		IEnumerable<(string, object)> members = c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance).Select (f => (f.Name, f.GetValue (c)))
			.Concat (c.GetType ().GetProperties (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select (p => (p.Name, p.GetValue (c))));
		// Material arrays print each material's name and _BaseColor; values and strings print in
		// the invariant culture; other references, null included, print nothing.
		return string.Concat (members.Select (m => m.Item2 is Material[] paints ? " " + m.Item1 + "=" + string.Join (" ", paints.Select (p => p.name + " " + p.GetColor ("_BaseColor")))
			: m.Item2 is ValueType || m.Item2 is string ? " " + m.Item1 + "=" + Convert.ToString (m.Item2, CultureInfo.InvariantCulture) : ""));
	}

	/// <summary>
	/// The active state is set before parenting. An object made inactive keeps its children
	/// inactive in the hierarchy, whatever their own state.
	/// </summary>
	static GameObject Make (string name, bool active = true, GameObject parent = null) {
		GameObject made = new GameObject (name);
		made.SetActive (active);
		if (parent != null) {
			made.transform.parent = parent.transform;
		}
		return made;
	}

	static Text Label (string name, GameObject parent = null) {
		return Make (name, true, parent).AddComponent<Text> ();
	}

	static AudioClip Clip (string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// A car body whose material the garage and gameplay paint.
	/// </summary>
	static MeshRenderer Body (GameObject car) {
		MeshRenderer body = Make ("Body", true, car).AddComponent<MeshRenderer> ();
		body.sharedMaterials = new Material[] { new Material ("BodyMeshColor") };
		return body;
	}

	static void Socials (GameObject container) {
		// The director sits at the scene root, while the four links it can hide go under the given
		// container, so an inactive container also hides them.
		LinksDirector links = Make ("LinksDirector").AddComponent<LinksDirector> ();
		links.facebookCanHide = Make ("Facebook", true, container);
		links.twitterCanHide = Make ("Twitter", true, container);
		links.youtubeCanHide = Make ("Youtube", true, container);
		links.vkCanHide = Make ("Vk", true, container);
	}

	/// <summary>
	/// The first scene, with the kept object that carries the services every later scene uses.
	/// </summary>
	static void MainMenu () {
		GameObject services = Make ("Services");
		// Components on one object wake in the order added here, once the whole scene is built.
		services.AddComponent<DontDestroySingleton> ();
		services.AddComponent<PersistentPlayerData> ();
		services.AddComponent<AnalyticsDirector> ();
		AudioSourceObject sounds = services.AddComponent<AudioSourceObject> ();
		sounds.purchaseSound = Clip ("purchaseSound");
		sounds.buttonForwardClickSound = Clip ("buttonForwardClickSound");
		sounds.buttonBackClickSound = Clip ("buttonBackClickSound");
		sounds.rewardSound = Clip ("rewardSound");
		sounds.notificationSound = Clip ("notificationSound");
		services.AddComponent<IAPDirector> ();
		services.AddComponent<SDK> ();

		MainmenuDirector menu = Make ("MainmenuDirector").AddComponent<MainmenuDirector> ();
		menu.rateUsContainer = Make ("RateUs");
		menu.loadingContainer = Make ("Loading", false);
		menu.carRotateAnchor = Make ("CarRotateAnchor");
		menu.carObject = Make ("Car", true, menu.carRotateAnchor);
		Make ("CameraAnchor").AddComponent<MainCameraRotator> ();
		Socials (Make ("SocialButtons"));
	}

	static void Garage () {
		GarageDirectorScript garage = Make ("GarageDirectorScript").AddComponent<GarageDirectorScript> ();
		garage.cars = new List<GameObject> ();
		garage.carBodyMeshes = new List<MeshRenderer> ();
		for (int i = 0; i < 8; i++) {
			// Only the first of the eight cars starts active. cars and carBodyMeshes are filled in
			// step, so index i refers to the same car in both.
			GameObject car = Make (PersistentPricesData.GetCarNameByIndex (i), i == 0);
			garage.cars.Add (car);
			garage.carBodyMeshes.Add (Body (car));
		}
		// Each pick arrow has a disabled twin, and one of each pair starts visible: the left
		// arrow's disabled twin and the right arrow itself.
		garage.leftPickUIButton = Make ("LeftArrow", false);
		garage.leftPickDisabled = Make ("LeftArrowDisabled");
		garage.rightPickUIButton = Make ("RightArrow");
		garage.rightPickDisabled = Make ("RightArrowDisabled", false);
		garage.playButton = Make ("Play");
		garage.playButtonDisabled = Make ("PlayDisabled", false);
		garage.blockedCarContainer = Make ("BlockedCar", false);
		garage.blockedCarPriceText = Label ("Price", garage.blockedCarContainer);
		garage.carColorsContainer = Make ("Colors");
		garage.carColorsPicker = Make ("ColorPicker", false, garage.carColorsContainer);
		garage.colorLocks = new List<GameObject> ();
		for (int i = 0; i < 9; i++) {
			// Nine locks, one per colour index, placed under the inactive picker, so none is
			// active in the hierarchy until the picker is shown.
			garage.colorLocks.Add (Make ("Lock" + ColorsData.GetColorNameByIndex (i), true, garage.carColorsPicker));
		}
		garage.cashIndicatorText = Label ("Cash");
		garage.inAppShopContainer = Make ("Shop", false);
		garage.loadingContainer = Make ("Loading", false);
		Make ("LinksDirector").AddComponent<LinksDirector> ();
	}

	/// <summary>
	/// The car prefabs are kept under an inactive object, where they never run.
	/// </summary>
	static void Gameplay () {
		GameObject prefabs = Make ("Prefabs", false);
		Transform[] cars = new Transform[8];
		for (int i = 0; i < 8; i++) {
			// Each prefab is active itself but sits under the inactive Prefabs, so RunFrame skips
			// it. A copy made by Instantiate goes to the root with its own active state and wakes
			// at once.
			GameObject car = Make (PersistentPricesData.GetCarNameByIndex (i), true, prefabs);
			// VehicleController's RequireComponent adds a Rigidbody first, so each prefab carries
			// one.
			car.AddComponent<VehicleController> ();
			car.AddComponent<VehicleDamage> ();
			car.AddComponent<VehicleButtonInput> ();
			Body (car);
			cars[i] = car.transform;
		}
		GameplayDirector director = Make ("GameplayDirector").AddComponent<GameplayDirector> ();
		// The fields follow GetCarNameByIndex's order, so cars[i] is the prefab for car index i.
		director.ramPrefab = cars[0];
		director.jeepPrefab = cars[1];
		director.chargerPrefab = cars[2];
		director.supraPrefab = cars[3];
		director.skylinePrefab = cars[4];
		director.nissan350zPrefab = cars[5];
		director.zr1Prefab = cars[6];
		director.tankPrefab = cars[7];
		director.spawnPoint = Make ("SpawnPoint");
		director.spawnPoint.transform.position = new Vector3 (0, 1, 0);
		director.mainCameraAnchor = Make ("CameraAnchor");
		director.greenArrow = Make ("GreenArrow");
		PointerBehavior pointer = director.greenArrow.AddComponent<PointerBehavior> ();
		pointer.targets = new GameObject[20];
		for (int i = 1; i <= 20; i++) {
			// A ring around the spawn point, so the arrow turns from one bonus to the next.
			GameObject bonus = Make ("Bonus" + i);
			// The angle steps by 18 degrees on a radius of 40: Bonus5 sits at (40, 0, 0), Bonus10
			// at (0, 0, -40), and Bonus20 at (0, 0, 40), the angle-zero point.
			bonus.transform.position = new Vector3 (40 * (float)Math.Sin (i * Math.PI / 10), 0, 40 * (float)Math.Cos (i * Math.PI / 10));
			// Bonus numbers run from 1 to 20, while the pointer's array holds each bonus at index
			// i - 1.
			bonus.AddComponent<BonusBehavior> ().thisBonusNum = i;
			pointer.targets[i - 1] = bonus;
		}

		GameMenusDirectorScript menus = Make ("GameMenusDirectorScript").AddComponent<GameMenusDirectorScript> ();
		menus.loadingContainer = Make ("Loading", false);
		menus.pauseMenuContainer = Make ("PauseMenu", false);
		menus.inappShopContainer = Make ("Shop", false);
		menus.cashContainer = Make ("CashContainer", false);
		menus.cashIndicatorText = Label ("Cash", menus.cashContainer);
		menus.adNotifierContainer = Make ("AdNotifier", false);
		menus.adNotifierIndicator = Make ("AdBar", true, menus.adNotifierContainer).AddComponent<Image> ();
		// The bar's rect reads this size back: 160 wide and 20 high.
		menus.adNotifierIndicator.rectTransform.sizeDelta = new Vector2 (160, 20);
		menus.adNotifierTitle = Label ("AdTitle", menus.adNotifierContainer);
		menus.respawnNeedToWatchAdImage = Make ("RespawnNeedToWatchAd", false);
		menus.mainQuestContainer = Make ("MainQuest", false);
		menus.mainQuestText = Label ("MainQuestText", menus.mainQuestContainer);
		menus.socialButtonsContainer = Make ("SocialButtons", false);
		// The gameplay's social links go under its inactive container, so they stay hidden until
		// the container is shown.
		Socials (menus.socialButtonsContainer);
		Make ("DriveController").AddComponent<DriveControllerScript> ();
	}
}
