/*
 * Builds each scene's objects from whitespace-separated text tables, one row per object, then
 * attaches the game scripts and fills their public fields by reflection. Boot resets the engine
 * and device, then registers one builder per scene name in Host.Scenes, so that LoadLevel can run
 * them later. It also builds the objects that survive scene loads. Every builder starts with
 * Build, which clears the shared built list, so Named, Under and Wire only ever see the table just
 * built. Add attaches a script and runs its optional setup before Wire. Because Wire skips fields
 * that already hold a value, values set in setup are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes, built as the engine would load them: each from a short table of objects (name,
/// parent, start position in screen fractions, and a size for GUITextures that no script sizes),
/// with each script's public fields filled with the objects named after them (array items as
/// levels[3]). GUITextures show a texture named after their object.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Holds the objects of the latest Build call, in row order, and is cleared on each call.
	/// Lookups therefore never reach a previous scene or the kept boot objects.
	/// </summary>
	private static readonly List<GameObject> built = new List<GameObject>();

	/// <summary>
	/// Shared by the three end-of-level panels in InGame, with PANEL replaced by each panel's name.
	/// Named returns the last object of a name, so each copy's rows hang under that copy's own
	/// levelObj.
	/// </summary>
	private const string PanelRows = @"
PANEL GameManager 0 0
levelObj PANEL -1.5 0
paneltop levelObj 0 0.857
title levelObj 0.12 0.87
settingTitle levelObj 0.25 0.87
logo levelObj 0.05 0.6
bigSettingPanel levelObj 0.22 0.15
detailText1 levelObj 0.3 0.65
detailText2 levelObj 0.5 0.65
soundGui levelObj 0.37 0.2
backGuiSetting levelObj 0.05 0.05
moreGameSetGui levelObj 0.37 0.05
playGui levelObj 0.7 0.05
leadGui levelObj 0.9 0.6
achGui levelObj 0.9 0.45
shareGui levelObj 0.9 0.3";

	/// <summary>
	/// A new run: the scene builders, and the objects that the game's first scene creates once and
	/// keeps across scenes. The device has one Google account.
	/// </summary>
	public static void Boot()
	{
		// Resets both sides first, so a repeated Boot starts with an empty scene, no preferences
		// and nobody signed in.
		Host.Reset();
		AndroidDevice.Reset("player@example.com");
		// EndFrame runs a builder when a loaded level name matches its key. VehicleSelection has
		// no rows, so that scene is only a camera.
		Host.Scenes["Menu"] = Menu;
		Host.Scenes["MenuPre"] = MenuPre;
		Host.Scenes["Loading"] = Loading;
		Host.Scenes["InGame"] = InGame;
		Host.Scenes["VehicleSelection"] = () => Build("");
		// The scene flag is false, so no camera is made, because each scene brings its own.
		// Six-field rows get a GUITexture of that pixel size; smallBannerTexture gets one that is
		// 0 by 0.
		Build(@"
AdController - 0 0
MoreGame - 0 0
MoreGameP MoreGame 0.1 0.1 1024 640
closePageGui MoreGameP 0.35 0.8 100 60
BigAd - -5 0
smallBannerTexture BigAd 0 0 0 0
closeGui BigAd 0.45 0.75", false);
		// All seven scripts share the childless AdController, so Wire finds no objects for them.
		// Object fields stay null, arrays get length 0 and texture fields still get new textures.
		foreach (Type service in new[] { typeof(JAdController), typeof(PeldaVioServices), typeof(JInApp), typeof(JFacebook), typeof(JGplusCaller), typeof(JAdColony), typeof(JUnityAds) })
			Wire((MonoBehaviour)Named("AdController").AddComponent(service));
		// moreGamePage is set before Wire, so Wire keeps it. closePageGui is found under MoreGame,
		// because MoreGameP is its child, and Part gives it a GUITexture.
		Add<MoreGameAction>("MoreGame", more => more.moreGamePage = Named("MoreGameP"));
		Add<BigAdHandler>("BigAd", bigAd => { bigAd.packageId = "thegame"; bigAd.playMod = ""; });
		Named("MoreGameP").SetActive(false);
		Named("closeGui").SetActive(false);
		// Marking the roots is enough, because EndFrame removes only roots that are not kept, each
		// together with its children.
		foreach (GameObject kept in built.Where(g => g.transform.parent == null))
			UnityEngine.Object.DontDestroyOnLoad(kept);
	}

	private static void Menu()
	{
		// The Rows suffix adds levels[1] to levels[10] under levelObj, five per line. Items 1 to 5
		// sit at y 0.5 and items 6 to 10 at y 0.2. x is 0.12 + (i-1)%5*0.16, so levels[7] sits at
		// about 0.28.
		Build(@"
Menu - 0 0
bike Menu -0.5 0.85
wheeling Menu 1.5 0.85
sixteenGui Menu 0.4 -0.5
playGui Menu 1.5 0.55
storeGui Menu 1.5 0.42
settingsGui Menu 1.5 0.29
moreGui Menu 1.5 0.16
signIn Menu -1.5 0.01
googleAvatar Menu 0.01 0.88 58 58
EarningHandler Menu 0 0
settingObj Menu -1.5 0
settingTitle settingObj 0.3 0.85
logo settingObj 0.05 0.6
panelSett settingObj 0.22 0.15
sound settingObj 0.35 0.55
ratebtn settingObj 0.35 0.42
signOut_Setting settingObj 0.35 0.29
storeObj Menu -1.5 0
storeTitle storeObj 0.35 0.85
panelStore storeObj 0.22 0.15
noads storeObj 0.1 0.35
unlockbikes storeObj 0.27 0.35
unlocklevels storeObj 0.44 0.35
buy1 storeObj 0.1 0.2
buy2 storeObj 0.27 0.2
buy3 storeObj 0.44 0.2
levelObj Menu -1.5 0
levelTitle levelObj 0.1 0.88
morelevelTitle levelObj 0.7 0.03
backGui levelObj 0.12 0.03
adColonyLoad Menu 0.92 0.3 100 60
adColonyShow Menu 0.92 0.2 100 60
adColonyHide Menu 0.92 0.1 100 60" + Rows(10, i => "levels[" + i + "] levelObj " + Fraction(0.12 + (i - 1) % 5 * 0.16) + " " + (i <= 5 ? "0.5" : "0.2")));
		// This runs after Add has returned, so it replaces what Wire put in this field. No row is
		// named signInRend_Setting, so Wire had set null.
		Add<Menu>("Menu").signInRend_Setting = Named("signOut_Setting").GetComponent<GUITexture>();
		Add<SignInGoogle>("signIn");
		Add<GoogleAvatar>("googleAvatar");
		Add<EarningHandler>("EarningHandler");
		// The three buttons share one script type and differ only in action, which is set before
		// Wire runs.
		Add<JAdColonyLSH>("adColonyLoad", button => button.action = "Load");
		Add<JAdColonyLSH>("adColonyShow", button => button.action = "Show");
		Add<JAdColonyLSH>("adColonyHide", button => button.action = "Hide");
	}

	private static void MenuPre()
	{
		// The group1Obj to group4Obj rows must come before the level rows, because Build resolves
		// each parent by name when it reads a row. levels[i] goes to group (i+2)/3, so items 1 to
		// 3 go to group1 and item 10 to group4. x is 0.15 + (i-1)%3*0.25, so levels[5] sits at
		// 0.4.
		Build(@"
MenuPre - 0 0
bgGui MenuPre 0 0
hillGui MenuPre -0.5 0.85
climbGui MenuPre -0.5 0.72
furiousGui MenuPre -0.5 0.6
playGui MenuPre -0.5 0.4
storeGui MenuPre -0.5 0.05
settingGui MenuPre -0.5 0.22
moreGui MenuPre -0.5 0.22
leadGui MenuPre 1.5 0.85
achGui MenuPre 1.5 0.85
settingObj1 MenuPre 2 0
paneltop settingObj1 0 0.857
settingTitle settingObj1 0.33 0.87
backGuiSetting settingObj1 0.02 0.87
chains[0] settingObj1 0.2 0.55
chains[1] settingObj1 0.75 0.55
settingObj2 MenuPre 2 0
bigSettingPanel settingObj2 0.11 0.1
logo settingObj2 0.3 0.45
moreGameSetGui settingObj2 0.3 0.2
soundGui settingObj2 0.55 0.2
storeObj1 MenuPre 2 0
panelStoretop storeObj1 0 0.857
storeTitle storeObj1 0.38 0.87
backStoreGui storeObj1 0.02 0.87
storeObj2 MenuPre 2 0
bigStorePanel storeObj2 0.11 0.1
noadsGui storeObj2 0.15 0.4
unlockAllvechicles storeObj2 0.4 0.4
unlockAllLevels storeObj2 0.65 0.4
buy1 storeObj2 0.15 0.2
buy2 storeObj2 0.4 0.2
buy3 storeObj2 0.65 0.2
mode1Obj MenuPre 2 0
panelModetop mode1Obj 0 0.857
modeTitle mode1Obj 0.26 0.86
backMode mode1Obj 0.02 0.87
backlevelGui mode1Obj 0.02 0.87
mode2Obj MenuPre 2 0
mode1Gui mode2Obj 0.04 0.2
mode2Gui mode2Obj 0.52 0.2
levelObj1 MenuPre 2 0
panelLevelSel levelObj1 0 0.857
bigLevelPanel levelObj1 0.11 0.1
levelselTitle levelObj1 0.28 0.86
nextGui MenuPre 1.5 0.35
preGui MenuPre -0.5 0.35" + Rows(4, i => "group" + i + "Obj MenuPre 2 0")
			+ Rows(10, i => "levels[" + i + "] group" + ((i + 2) / 3) + "Obj " + Fraction(0.15 + (i - 1) % 3 * 0.25) + " 0.25"));
		// Starts hidden; it shares backMode's parent and position.
		Named("backlevelGui").SetActive(false);
		Add<MenuPre>("MenuPre");
	}

	private static void Loading()
	{
		Build(@"
Loading - 0 0
bike Loading 0.1 0.85
wheeling Loading 0.33 0.85
sixteenGui Loading 0.4 0.75
panel Loading 0.22 0.15
loading Loading 0.28 0.03
helpText Loading 0.3 0.6");
		Add<Loading>("Loading");
	}

	private static void InGame()
	{
		// Stunt1 to Stunt4 are roots at x 0.4, 0.5, 0.6 and 0.7. The three panel copies follow,
		// each a child of GameManager.
		Build(@"
GameManager - 0 0
counterText GameManager 0.45 0.92
pauseGui GameManager 0.92 0.88 83 76
pausePage GameManager 0 0
bigSettingPanel pausePage 0.22 0.15
settingTitle pausePage 0.36 0.8
resume pausePage 0.4 0.6
retry pausePage 0.4 0.45
backGuiSetting pausePage 0.4 0.3
moreGameSetGui pausePage 0.4 0.15
BikeWheeler - 0.3 0.2
HitDetector BikeWheeler 0 -0.05
Track - 0 0
Skeleton - 0.7 0.2
BigFoot - 0.8 0.2" + Rows(4, i => "Stunt" + i + " - " + Fraction(0.3 + i * 0.1) + " 0.3")
			+ PanelRows.Replace("PANEL", "levelCompletePanel") + PanelRows.Replace("PANEL", "gameWinPanel") + PanelRows.Replace("PANEL", "levelFailPanel"));
		// Each root of this table, including the panels, gets a Collider, and so does HitDetector.
		// Host.Trigger passes the other object's Collider to OnTriggerEnter.
		foreach (GameObject solid in built.Where(g => g.transform.parent == null || g.name == "HitDetector"))
			solid.AddComponent<Collider>();
		Named("BikeWheeler").tag = "Bike";
		Named("Track").tag = "Track";
		Named("BigFoot").tag = "BigFoot";
		// StuntManController.ChangeIndex reads the Animator from its own object, so the Animator
		// must be on BikeWheeler.
		Named("BikeWheeler").AddComponent<Animator>();
		Add<StuntManController>("BikeWheeler");
		Add<Hit_Detector>("HitDetector", detector => detector.parentObj = Named("BikeWheeler"));
		Add<SkeletonControler>("Skeleton");
		for (int i = 1; i <= 4; i++)
		{
			int index = i;
			// Each StuntCaller's stuntIndex matches the number in its object's name, from 1 to 4.
			Add<StuntCaller>("Stunt" + i, stunt => stunt.stuntIndex = index);
		}
		Add<PausePage>("pausePage");
		Add<LevelComplete>("levelCompletePanel");
		Add<GameWin>("gameWinPanel");
		Add<LevelFail>("levelFailPanel");
		// pausePage, the three panels, counterText and pauseGui are all children of GameManager,
		// so Wire fills these fields. counterText gets a GUIText through Part.
		Add<GameManager>("GameManager");
		// Host.Step starts and updates only behaviours on active objects. The scripts on these
		// four stay idle until shown, while wiring, which searches built, is unaffected.
		foreach (string inactive in new[] { "pausePage", "levelCompletePanel", "gameWinPanel", "levelFailPanel" })
			Named(inactive).SetActive(false);
	}

	/// <summary>
	/// Puts a newline before each row, counting from 1. Rows(2, f) is "\n"+f(1)+"\n"+f(2), which
	/// appends straight after a table's last line.
	/// </summary>
	private static string Rows(int count, Func<int, string> row)
	{
		return string.Concat(Enumerable.Range(1, count).Select(i => "\n" + row(i)));
	}

	/// <summary>
	/// Uses the invariant culture, so the text always has the "." that Number parses, whatever the
	/// machine's culture.
	/// </summary>
	private static string Fraction(double value)
	{
		return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>Makes the table's objects, and a scene's camera.</summary>
	private static void Build(string rows, bool scene = true)
	{
		// After clearing, Named can resolve a parent only from earlier rows of this table. A row
		// naming a later or unknown parent makes Last throw.
		built.Clear();
		if (scene)
			new GameObject("MainCamera") { tag = "MainCamera" }.AddComponent<Camera>();
		// Blank lines, such as the leading line of each verbatim table, have fewer than four
		// fields and are dropped. A five-field row is read like a four-field one.
		foreach (string[] row in rows.Split('\n').Select(r => r.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(r => r.Length >= 4))
		{
			GameObject gameObject = new GameObject(row[0]);
			// A parent of "-" makes the object a root.
			gameObject.transform.parent = row[1] == "-" ? null : Named(row[1]).transform;
			gameObject.transform.localPosition = new Vector3(Number(row[2]), Number(row[3]), 0);
			// The fifth and sixth fields become pixelInset width and height at offset 0,0. Part
			// also gives the GUITexture a texture named after the object.
			if (row.Length == 6)
				((GUITexture)Part(gameObject, typeof(GUITexture))).pixelInset = new Rect(0, 0, Number(row[4]), Number(row[5]));
			built.Add(gameObject);
		}
	}

	private static float Number(string text)
	{
		return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// With duplicate names, such as logo or settingTitle in the panel copies, the most recently
	/// built object wins.
	/// </summary>
	private static GameObject Named(string name)
	{
		return built.Last(g => g.name == name);
	}

	private static T Add<T>(string name, Action<T> setup = null) where T : MonoBehaviour
	{
		T script = Named(name).AddComponent<T>();
		setup?.Invoke(script);
		Wire(script);
		return script;
	}

	/// <summary>Fills the script's empty public fields with the objects under it named after them.</summary>
	private static void Wire(MonoBehaviour script)
	{
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// GetElementType is null for non-arrays, so the field's own type is tested; for a
			// GUITexture[] field the element type is tested.
			Type type = field.FieldType.GetElementType() ?? field.FieldType;
			if (field.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type))
				continue;
			// Texture fields are never looked up. Each gets a new instance of its type named after
			// the field, so signedInTexture gets a texture named "signedInTexture".
			if (typeof(Texture).IsAssignableFrom(type))
			{
				UnityEngine.Object texture = (UnityEngine.Object)Activator.CreateInstance(type);
				texture.name = field.Name;
				field.SetValue(script, texture);
			}
			else if (field.FieldType.IsArray)
			{
				// Looks for name[0] to name[11] under the script's object, and the length is the
				// last index found plus 1. levels[1] to levels[10] give length 11, with slot 0 and
				// any gaps left null.
				List<GameObject> items = Enumerable.Range(0, 12).Select(i => Under(script.gameObject, field.Name + "[" + i + "]")).ToList();
				Array array = Array.CreateInstance(type, items.FindLastIndex(item => item != null) + 1);
				for (int i = 0; i < array.Length; i++)
					array.SetValue(Part(items[i], type), i);
				field.SetValue(script, array);
			}
			else
				field.SetValue(script, Part(Under(script.gameObject, field.Name), type));
		}
	}

	/// <summary>
	/// Ancestors includes the object itself, so the root matches its own name. This returns null
	/// when nothing matches.
	/// </summary>
	private static GameObject Under(GameObject root, string name)
	{
		return built.FirstOrDefault(g => g.name == name && Ancestors(g).Contains(root));
	}

	private static IEnumerable<GameObject> Ancestors(GameObject gameObject)
	{
		for (Transform t = gameObject.transform; t != null; t = t.parent)
			yield return t.gameObject;
	}

	/// <summary>The object itself, or its component of the type, added when missing.</summary>
	private static object Part(GameObject gameObject, Type type)
	{
		// A missing object passes through as null, and GameObject-typed fields get the object
		// itself.
		if (gameObject == null || type == typeof(GameObject))
			return gameObject;
		Component part = gameObject.GetComponent(type) ?? gameObject.AddComponent(type);
		// A GUITexture without a texture gets one named after its object, which is the name Show
		// prints.
		if (part is GUITexture guiTexture && guiTexture.texture == null)
			guiTexture.texture = new Texture { name = gameObject.name };
		return part;
	}
}
