// The start: the host's part, which Unity plays for these scripts. It builds a scene's objects in code, with the
// field values the inspector would hold (the stand-in for the scene files; art is blank placeholders), runs the
// engine stand-in's frames and turns typed lines into the player's input.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Keeps no per-instance state; the world lives in Engine.Objects, so Load is what resets it
/// between scenes, while PlayerPrefs and the static PoolManager.Pools registry carry over.
/// </summary>
public static class Host
{
	/// <summary>
	/// One frame is a thirtieth of a second; Wait and every command step time by this amount.
	/// </summary>
	const float frame = 1f / 30;

	/// <summary>
	/// Maps each scene name that load accepts to the builder that creates that scene's objects.
	/// </summary>
	static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action> {
		{ "Home", BuildHome }, { "Levels", BuildLevels }, { "Main", BuildMain }
	};

	// the names the scripts spawn from the pool, as they ask for them
	static readonly string[] pooledNames = {
		"IA4OJgo2OjwaKg4nFzgEIhAnF0UqNgUuABw=", "IA4OJgo2OjwaKg4nFyEcJgQ=", "IA4OJgo2OjgEIhAnFywBJg==", "IA4OJgo2Oi0GJgQ7IQENcQ==",
		"Bx0ELww2JwcbMA==", "Bx0ELww2IAYNLhA=", "Bx0ELww2VzceKgYuABxZ", "Bx0ELww2VzceKgYuABxb", "Bx0ELww2VjcPLAUmVA==",
		"Bx0ELww2VjcPLAUmVg==", "Bx0ELww2UTcLIgRz", "Bx0ELww2UTcLIgRx", "Bx0ELww2UDcPMQwnC1k=", "Bx0ELww2UDcPMQwnC1s=",
		"Bx0ELww2UzcRJgUuCh9Z", "Bx0ELww2UzcRJgUuCh9b", "Bx0ELww2UjcYKgcpVA==", "Bx0ELww2UjcYKgcpVg==", "Bx0ELww2XTcEKg4qEVk=",
		"Bx0ELww2XTcEKg4qEVs=", "Bx0ELww2XDcYKwYnCwEQcg==", "Bx0ELww2XDcYKwYnCwEQcA==", "Bx0ELww2VFg3LgYtC1k=", "Bx0ELww2VFg3LgYtC1s="
	};

	/// <summary>
	/// Builds Home first, then runs one command per console line until input ends.
	/// </summary>
	public static void Main ()
	{
		Load ("Home");
		string line;
		while ((line = System.Console.ReadLine ()) != null) {
			Run (line);
		}
	}

	// Throws the current scene's objects away and builds the named one; PlayerPrefs stay.
	public static void Load (string scene)
	{
		// Clearing first keeps the previous scene's objects out of Find and Look.
		Engine.Clear ();
		// An unknown name throws from the dictionary; Run calls this only after ContainsKey, and
		// Main passes Home.
		scenes [scene] ();
		// One frame runs right after building, so a fresh scene has been stepped once before any
		// command reads it.
		Engine.Frame (frame);
	}

	/// <summary>
	/// Returns the first object in Engine.Objects order whose name matches exactly, or null.
	/// Inactive objects count too, which is how show can reach hidden popups. With duplicate names,
	/// such as the five bulletPoint children of a ship, only the first is reachable.
	/// </summary>
	public static GameObject Find (string name)
	{
		return Engine.Objects.FirstOrDefault (o => o.name == name);
	}

	/// <summary>
	/// Steps whole frames until the time is covered. The half-frame slack on the bound absorbs
	/// float drift in t: wait 1 stops at t = 30/30 against a bound of about 0.983, so exactly 30
	/// frames; wait 0 runs none.
	/// </summary>
	public static void Wait (float seconds)
	{
		for (float t = 0; t < seconds - frame / 2; t += frame) {
			Engine.Frame (frame);
		}
	}

	// Runs one typed command; each but look is followed by a frame.
	public static void Run (string line)
	{
		// Dropping empty entries lets extra spaces pass; a blank line returns before any frame.
		string[] words = line.Split (' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		// An exception from parsing or from the target script is printed as its type and message,
		// the frame below still runs, and the read loop goes on.
		try {
			if (words [0] == "look" && words.Length == 1) {
				Look ();
				return;
			}
			// load returns here, so the only frame it runs is the one inside Load.
			if (words [0] == "load" && words.Length == 2 && scenes.ContainsKey (words [1])) {
				Load (words [1]);
				return;
			}
			// The invariant culture makes '.' the decimal point whatever the machine's settings;
			// wait returns early because Wait has already run its frames.
			if (words [0] == "wait" && words.Length == 2) {
				Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
				return;
			}
			// Enum.Parse is case-sensitive, so the name must match a KeyCode member exactly; an
			// unknown name throws and is printed.
			if (words [0] == "key" && words.Length == 2) {
				Input.Hold ((KeyCode)System.Enum.Parse (typeof(KeyCode), words [1]));
			} else if (words [0] == "hit" && words.Length == 3) {
				// Delivers OnTriggerEnter2D to the first object as if the second object's collider
				// had touched it; for example hit bullet boss makes Bullet call the boss's
				// updateHP with its power of 10 and then hide the bullet.
				Named (words [1]).SendMessage ("OnTriggerEnter2D", Named (words [2]).GetComponent<Collider2D> ());
			} else if ((words [0] == "show" || words [0] == "hide") && words.Length == 2) {
				// Toggles the object itself; because Find also sees inactive objects, a hidden
				// popup can be shown.
				Named (words [1]).SetActive (words [0] == "show");
			} else if (words.Length == 2 || words.Length == 3) {
				// Any other two- or three-word line sends the second word as a message to the
				// named object, with the third word parsed as a float argument or, without one,
				// null; for example mainScene ButtonPause.
				Named (words [0]).SendMessage (words [1], words.Length == 3 ? (object)float.Parse (words [2], CultureInfo.InvariantCulture) : null);
			} else {
				// An unknown command returns before the frame, so it costs no time.
				System.Console.WriteLine ("unknown command: " + line);
				return;
			}
		} catch (System.Exception e) {
			System.Console.WriteLine (e.GetType ().Name + ": " + e.Message);
		}
		Engine.Frame (frame);
	}

	/// <summary>
	/// Same lookup as Find, but a missing name becomes a KeyNotFoundException that Run prints as no
	/// object named ... instead of failing later on null.
	/// </summary>
	static GameObject Named (string name)
	{
		GameObject found = Find (name);
		if (found == null) {
			throw new KeyNotFoundException ("no object named " + name);
		}
		return found;
	}

	static void Look ()
	{
		// Only objects active in the hierarchy are listed, so children of a hidden popup stay out
		// even when they are active themselves. Label text and sprite name are appended only when
		// the object has those components.
		foreach (GameObject o in Engine.Objects.Where (o => o.activeInHierarchy)) {
			UILabel label = o.GetComponent<UILabel> ();
			UISprite sprite = o.GetComponent<UISprite> ();
			System.Console.WriteLine (o.name + " " + o.transform.localPosition + (label != null ? " label \"" + label.text + "\"" : "") + (sprite != null ? " sprite " + sprite.spriteName : ""));
		}
	}

	/// <summary>
	/// With no parent the object sits at the root; passing active false creates it hidden, as the
	/// popups and prefabs are built.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject made = new GameObject (name);
		made.SetActive (active);
		if (parent != null) {
			made.transform.parent = parent.transform;
		}
		return made;
	}

	/// <summary>
	/// Callers keep the returned label to wire it into a script field.
	/// </summary>
	static UILabel Label (string name, GameObject parent = null)
	{
		return Make (name, parent).AddComponent<UILabel> ();
	}

	/// <summary>
	/// The AudioSource is added first because SoundManager plays through
	/// GetComponent&lt;AudioSource&gt;. Reflection gives each public AudioClip field a clip named
	/// after the field, so a new clip field needs no change here.
	/// </summary>
	static void BuildSoundManager ()
	{
		GameObject made = Make ("soundManager");
		made.AddComponent<AudioSource> ();
		PriraDor.SoundManager sounds = made.AddComponent<PriraDor.SoundManager> ();
		foreach (FieldInfo clip in typeof(PriraDor.SoundManager).GetFields ().Where (f => f.FieldType == typeof(AudioClip))) {
			clip.SetValue (sounds, new AudioClip (clip.Name));
		}
	}

	/// <summary>
	/// popupExit and popupSetting start hidden; each of the four buttons gets its own HomeButton.
	/// </summary>
	static void BuildHome ()
	{
		HomeScene home = Make ("homeScene").AddComponent<HomeScene> ();
		home.popupExit = Make ("popupExit", null, false);
		home.btn_sound = Make ("btnSound");
		Make ("soundIcon", home.btn_sound).AddComponent<UISprite> ();
		home.btn_music = Make ("btnMusic");
		Make ("musicIcon", home.btn_music).AddComponent<UISprite> ();
		foreach (string button in new[] { "playButton", "rateButton", "setupButton", "exitButton" }) {
			Make (button).AddComponent<HomeButton> ();
		}
		Make ("popupSetting", null, false).AddComponent<PopupSetting> ();
		BuildSoundManager ();
	}

	/// <summary>
	/// Builds 20 items under page, each with a collider, an icon sprite and a number label;
	/// LevelList.Start later numbers them 1 to 20 in array order.
	/// </summary>
	static void BuildLevels ()
	{
		GameObject page = Make ("page");
		page.AddComponent<UISprite> ().spriteName = "page";
		LevelList list = Make ("levelList").AddComponent<LevelList> ();
		list.levelItems = new LevelItemObj[20];
		for (int i = 0; i < list.levelItems.Length; i++) {
			GameObject item = Make ("level" + (i + 1), page);
			item.AddComponent<BoxCollider> ();
			Make ("icon", item).AddComponent<UISprite> ();
			list.levelItems [i] = item.AddComponent<LevelItemObj> ();
			list.levelItems [i].lNumLevel = Label ("number", item);
		}
		BuildSoundManager ();
	}

	static void BuildMain ()
	{
		BuildSoundManager ();
		MainScene main = Make ("mainScene").AddComponent<MainScene> ();
		main.tk2dClippedHpPlayer = Make ("hpPlayer").AddComponent<tk2dClippedSprite> ();
		main.lHpPlayer = Label ("hpPlayerLabel");
		main.lnumLifePlayer = Label ("lifePlayerLabel");
		main.cameraRoot = Make ("cameraRoot", null, false);
		main.enemyParentLvBoss = Make ("enemyParent");
		main.posLeftX_Cache = -2.5f;
		main.posRightX_Cache = 2.5f;

		// The popups are built inactive and stored on MainScene, which turns them on through
		// ShowPopup or ButtonPause.
		PopupPause pause = Make ("popupPause", null, false).AddComponent<PopupPause> ();
		pause.lNumLevel = Label ("pauseLevelLabel", pause.gameObject);
		main.popupPause = pause.gameObject;
		PopupGameLose lose = Make ("popupLose", null, false).AddComponent<PopupGameLose> ();
		lose.lScore = Label ("loseScoreLabel", lose.gameObject);
		lose.lHighScore = Label ("loseHighScoreLabel", lose.gameObject);
		main.popupLose = lose.gameObject;
		PopupGameWin win = Make ("popupWin", null, false).AddComponent<PopupGameWin> ();
		win.lScoreBonus = Label ("winBonusLabel", win.gameObject);
		win.lTotalScore = Label ("winTotalLabel", win.gameObject);
		win.lHighScore = Label ("winHighScoreLabel", win.gameObject);
		win.lHighScore.gameObject.AddComponent<TweenScale> ().enabled = false;
		win.panelBtnNext = ButtonPanel ("panelBtnNext", win.gameObject);
		win.panelBtnReset = ButtonPanel ("panelBtnReset", win.gameObject);
		win.panelBtnLevel = ButtonPanel ("panelBtnLevel", win.gameObject);
		win.sNewHigh = Make ("newHigh", win.gameObject, false);
		win.fade = Make ("fade", win.gameObject);
		win.fade.AddComponent<UISprite> ().enabled = false;
		main.popupWin = win.gameObject;

		// The live player is active; the inactive copy is the prefab that ReloadPlayer clones
		// after a death.
		BuildShip ("player", true);
		main.reloadPlayer = Make ("reloadPlayer").AddComponent<ReloadPlayer> ();
		main.reloadPlayer.playerPrefab = BuildShip ("playerPrefab", false);

		BossController boss = Make ("boss", main.enemyParentLvBoss).AddComponent<BossController> ();
		boss.transform.localPosition = new Vector3 (0, 4, 10);
		boss.gameObject.tag = EncryptManager.getInstance ().decode ("BwcbMA==");
		boss.gameObject.AddComponent<Collider2D> ();
		boss.hp = 300;
		boss.numScore = 1000;
		boss.s3bulletBoss = new Sprite ();
		boss.s5bulletBoss = new Sprite ();
		// The inactive item prefab carries bullet type 2 and is the only entry in the boss's drop
		// list.
		ItemInEnemyManager itemPrefab = BuildItem ("itemPrefab", false);
		itemPrefab.typeBullet = 2;
		boss.itemInEnemy = new List<GameObject> { itemPrefab.gameObject };
		boss.tk2dClippedHpBoss = Make ("bossHp", Make ("bossHpParent", boss.gameObject)).AddComponent<tk2dClippedSprite> ();
		// A live pickup whose only content is the shield; sending it SetItemToPlayer calls
		// CacheGame.SetShield(1) and destroys it.
		BuildItem ("item", true).shield = true;

		// An active bullet with power 10 that hit commands can use against the boss.
		GameObject bullet = Make ("bullet");
		bullet.AddComponent<Collider2D> ();
		bullet.AddComponent<Bullet> ().power = 10;

		// under the hidden-string placeholder every pooled name is one name, so one prefab carries what each spawner reads
		GameObject pooled = Make ("pooled", null, false);
		// The prefab is built inactive, so every Spawn either reuses or clones it and then
		// activates the result.
		pooled.tag = EncryptManager.getInstance ().decode ("Bx0ELww2IAYNLhA=");
		pooled.AddComponent<Collider2D> ();
		pooled.AddComponent<SpriteRenderer> ();
		pooled.AddComponent<EffectManager> ();
		pooled.AddComponent<Bullet> ().power = 10;
		BulletEnemy bulletEnemy = pooled.AddComponent<BulletEnemy> ();
		bulletEnemy.power = bulletEnemy.hpBullet = bulletEnemy.hpStart = 10;
		// Each Main load makes a new pool and overwrites the registry entry under the same key, so
		// instances from an earlier load are not reused.
		SpawnPool pool = new SpawnPool ();
		PoolManager.Pools [EncryptManager.getInstance ().decode ("NQcHLxo=")] = pool;
		// Every name maps to the same prefab, and SpawnPool reuses inactive instances by prefab,
		// so all these names share one set of instances.
		foreach (string name in pooledNames) {
			pool.prefabs [EncryptManager.getInstance ().decode (name)] = pooled;
		}
		// Also registers the player's default bullet names, set in BuildShip, onto the same
		// prefab.
		pool.prefabs [EncryptManager.getInstance ().decode ("") + "bullet1"] = pooled;
		pool.prefabs [EncryptManager.getInstance ().decode ("") + "bullet3"] = pooled;

		// The background starts at y 19.2 on the same depth plane (z 10) as the ships.
		Make ("background").AddComponent<BGMove> ().transform.localPosition = new Vector3 (0, 19.2f, 10);
	}

	/// <summary>
	/// The panel's TweenScale and its button's collider both start disabled.
	/// </summary>
	static GameObject ButtonPanel (string name, GameObject parent)
	{
		GameObject panel = Make (name, parent);
		panel.AddComponent<TweenScale> ().enabled = false;
		Make ("button", panel).AddComponent<BoxCollider> ().enabled = false;
		return panel;
	}

	/// <summary>
	/// Serves both the live player and its prefab copy, so they share hp 100, the start position
	/// (0, -3, 10) and five gun points: one centred, two pairs mirrored at ±0.2 and ±0.4.
	/// </summary>
	static GameObject BuildShip (string name, bool active)
	{
		GameObject ship = Make (name, null, active);
		ship.transform.localPosition = new Vector3 (0, -3, 10);
		ship.AddComponent<Collider2D> ();
		PlayerController player = ship.AddComponent<PlayerController> ();
		player.hp = 100;
		player.nameBulletDefault1 = "bullet1";
		player.nameBulletDefault3 = "bullet3";
		player.shieldStart = Make ("shield", ship);
		player.posAddBullet1 = BulletPoint (ship, 0, 0.6f);
		player.posAddBullet21 = BulletPoint (ship, -0.2f, 0.5f);
		player.posAddBullet22 = BulletPoint (ship, 0.2f, 0.5f);
		player.posAddBullet31 = BulletPoint (ship, -0.4f, 0.4f);
		player.posAddBullet33 = BulletPoint (ship, 0.4f, 0.4f);
		return ship;
	}

	/// <summary>
	/// Every point is named bulletPoint, so they are reached through the PlayerController fields
	/// rather than by Find.
	/// </summary>
	static Transform BulletPoint (GameObject ship, float x, float y)
	{
		Transform point = Make ("bulletPoint", ship).transform;
		point.localPosition = new Vector3 (x, y, 0);
		return point;
	}

	/// <summary>
	/// Items share a decoded tag, a collider and the position (0, -1, 10); active false makes a
	/// prefab rather than a live pickup.
	/// </summary>
	static ItemInEnemyManager BuildItem (string name, bool active)
	{
		GameObject item = Make (name, null, active);
		item.tag = EncryptManager.getInstance ().decode ("DBwNLiwsAAUR");
		item.AddComponent<Collider2D> ();
		item.transform.localPosition = new Vector3 (0, -1, 10);
		return item.AddComponent<ItemInEnemyManager> ();
	}
}
