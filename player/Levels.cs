/*
 * Registers three level builders with Engine and, when Engine.Load calls one, builds that scene
 * from code. Each builder calls Scene to empty Panels and make a camera and a root named Canvas.
 * It puts the page's script on the canvas, makes child objects with Go, Img, Txt and Btn, stores
 * them in the script's public fields, and wires each button to one of the script's handlers. Panel
 * marks objects for the player's [panels] line. GamePage also fills Cells with the board, and
 * Piece turns each entry of Shapes into a prefab piece with a matching check prefab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the three levels that Unity's scenes hold, with the plainest objects the scripts' fields
/// and look-ups need; missing art is a blank sprite named after its field.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Objects passed through Panel, in build order. Scene clears it, so it holds only the current
	/// level's panels, and the player prints those that are on screen.
	/// </summary>
	public static readonly List<GameObject> Panels = new List<GameObject>();
	/// <summary>
	/// Board rows, made only by GamePage and left as they are when another level loads; the player
	/// checks a drag's row and column against them.
	/// </summary>
	public static GameObject[][] Cells;

	// The seven four-cell pieces, as hex-lattice steps (a along x, b at 60 degrees), in the order of
	// Controller.Start's switch.
	static readonly (string name, int[] ab)[] Shapes = {
		("One", new[] { 0, 0 }),
		("OO", new[] { 0, 0, 1, 0, 2, 0, 3, 0 }),
		("OO_Up", new[] { 0, 0, 1, 0, 2, 0, 2, 1 }),
		("OT", new[] { 0, 0, 1, 0, -1, 1, 0, -1 }),
		("OT_Up", new[] { 0, 0, 1, 0, 0, 1, 1, 1 }),
		("OZ", new[] { 0, 0, 1, 0, 1, 1, 2, 1 }),
		("TT", new[] { 0, 0, 1, 0, 1, 1, 0, 2 }),
		("OOT", new[] { 0, 0, 1, 0, 2, 0, 1, 1 }),
	};

	/// <summary>
	/// Must run before Engine.Load, which looks a level up in this dictionary by name. The indexer
	/// overwrites, so registering twice is harmless.
	/// </summary>
	public static void Register()
	{
		Engine.levels["FirstPage"] = FirstPage;
		Engine.levels["GamePage"] = GamePage;
		Engine.levels["JSPage"] = JSPage;
	}

	/// <summary>
	/// SetParent keeps the world position, so localPosition is set after it and x, y end up
	/// relative to the parent.
	/// </summary>
	static GameObject Go(string name, Transform parent, float x = 0, float y = 0)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}
	/// <summary>
	/// The sprite carries only a name. The player tells changed art by comparing a sprite's name
	/// with its object's name.
	/// </summary>
	static Sprite Art(string name)
	{
		return new Sprite { name = name };
	}
	/// <summary>
	/// The sprite is named after the object, so the player prints nothing for this image until a
	/// script swaps its sprite or tint.
	/// </summary>
	static Image Img(string name, Transform parent, float x = 0, float y = 0)
	{
		var image = Go(name, parent, x, y).AddComponent<Image>();
		image.sprite = Art(name);
		return image;
	}
	static Text Txt(string name, Transform parent)
	{
		return Go(name, parent).AddComponent<Text>();
	}
	/// <summary>
	/// The button sits on an Img object, which gives it the Image the player reads for art and
	/// tint.
	/// </summary>
	static Button Btn(string name, Transform parent, Action onClick)
	{
		var button = Img(name, parent).gameObject.AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}
	/// <summary>
	/// Hidden by default; GamePage's NoMoreValid is the one panel built active.
	/// </summary>
	static GameObject Panel(GameObject go, bool active = false)
	{
		go.SetActive(active);
		Panels.Add(go);
		return go;
	}
	// Every Sprite field of the component gets a blank sprite named prefix + field.
	static void Sprites(object target, string prefix = "")
	{
		// GetFields with no flags returns public fields only, and the type must be exactly Sprite,
		// so private fields and Sprite arrays get no art.
		foreach (var field in target.GetType().GetFields().Where(f => f.FieldType == typeof(Sprite)))
		{
			field.SetValue(target, Art(prefix + field.Name));
		}
	}
	/// <summary>
	/// Engine.Load has already destroyed the old level's root objects. The player later finds a
	/// level's script through GameObject.Find("Canvas").
	/// </summary>
	static Transform Scene()
	{
		Panels.Clear();
		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return new GameObject("Canvas").transform;
	}
	static ChineseSprites Chinese(Transform parent)
	{
		var cs = Go("CS", parent).AddComponent<ChineseSprites>();
		// The prefix makes the player print these sprites as CS.FIELD.
		Sprites(cs, "CS.");
		return cs;
	}

	/// <summary>
	/// Every field is set before any Awake runs, since Engine.Load awakens behaviours only after
	/// this builder returns.
	/// </summary>
	static void FirstPage()
	{
		var canvas = Scene();
		var e = canvas.gameObject.AddComponent<FirstPageEvents>();
		Sprites(e);
		e.outLine = (RectTransform)Go("outline", canvas).transform;
		e.MusicPlayer = new GameObject("MusicPlayer");
		e.MusicPlayer.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		e.ZheZhao = Panel(Go("ZheZhao", canvas));
		e.SJK = Go("SJK", e.ZheZhao.transform);
		e.zz = Go("zz", e.ZheZhao.transform);
		e.SJK.AddComponent<Animator>();
		e.zz.AddComponent<Animator>();
		Btn("bg", e.ZheZhao.transform, e.OnBg_BtnClicked);
		e.HTP = Panel(Go("HTP", canvas));
		Btn("htpimage", e.HTP.transform, e.OnHtpImageClicked);
		e.TitleBg = Panel(Go("TitleBg", canvas));
		foreach (var badge in new[] { "rookie", "senior", "bachelor", "master", "doctor", "talent", "madman" })
		{
			// Each badge image goes into the public field of the same name by reflection. A name
			// with no such field makes GetField return null and SetValue throw.
			typeof(FirstPageEvents).GetField(badge).SetValue(e, Img(badge, e.TitleBg.transform));
		}
		Btn("close", e.TitleBg.transform, e.OnCloseBtnClicked);
		e.title = Img("title", canvas);
		e.npg = Img("npg", canvas);
		e.CS = Chinese(canvas);
		e.start = Btn("start", canvas, e.OnStartBtnClicked);
		Btn("setting", canvas, e.OnSettingBtnClicked);
		e.htp = Btn("htp", canvas, e.OnHTPBtnClicked);
		e.rank = Btn("rank", canvas, e.OnRankBtnClicked);
		e.Sound = Btn("sound", canvas, e.OnSoundBtnClicked);
		e.moregame = Btn("moregame", canvas, e.OnMoreGameBtnClicked);
		e.contactus = Btn("contactus", canvas, e.OnCuntactUsBtnClicked);
		e.rate = Btn("rate", canvas, e.OnRateBtnClicked);
		Btn("achievement", canvas, e.OnAchievementBtnClicked);
		var logo = Img("logo", canvas);
		logo.gameObject.AddComponent<ColorSprit>().image = logo;
	}

	static void GamePage()
	{
		var canvas = Scene();
		var lm = canvas.gameObject.AddComponent<LandManager>();
		var c = canvas.gameObject.AddComponent<Controller>();
		c.lm = lm;
		// Must come before the cells and pieces below, which copy OriginalSprite and
		// LandDownSprite.
		Sprites(c);
		c.outline = (RectTransform)Go("outline", canvas).transform;
		Cells = new GameObject[9][];
		for (int r = 0; r < 9; r++)
		{
			// Rows grow from 5 cells at r 0 to 9 at r 4 and shrink back to 5, a hexagon of 61
			// cells.
			int length = 9 - Math.Abs(r - 4);
			Cells[r] = new GameObject[length];
			for (int col = 0; col < length; col++)
			{
				// Cells are 60 apart in a row and rows 52 apart, each row centred. Row 0 has
				// length 5, so col 0 sits at x -120, y 160 + 4 * 52 = 368, and row 8 lies at y
				// -48.
				var cell = Img("cell", canvas, (col - (length - 1) / 2f) * 60, 160 + (4 - r) * 52);
				cell.sprite = c.OriginalSprite;
				// A radius of 27 gives 54 across, less than the 60 between neighbours, so board
				// circles never overlap one another.
				cell.gameObject.AddComponent<CircleCollider2D>().radius = 27;
				cell.gameObject.AddComponent<Animator>().enabled = false;
				Cells[r][col] = cell.gameObject;
			}
		}
		lm.root = Cells[0][0];
		// Both roots are ends of the top row: Cells[0] has five cells, so index 4 is its last.
		lm.rightRoot = Cells[0][4];
		// Prefabs keep Shapes' order, so the same index picks the same shape in both.
		c.Prefabs = Shapes.Select(s => Piece(s.name, s.ab, c)).ToArray();
		// Built active but at y 1000, beyond the player's 667 limit, so it counts as off screen
		// until moved.
		c.NoMoreValid = Panel(Img("NoMoreValid", canvas, 0, 1000).gameObject, true);
		c.ScoreText = Txt("ScoreText", canvas);
		c.BestScoreText = Txt("BestScoreText", canvas);
		c.ScoreImage = Img("ScoreImage", canvas);
		c.BestScoreImage = Img("BestScoreImage", canvas);
		c.RSBG = Panel(Go("RSBG", canvas));
		c.yes = Btn("yes", c.RSBG.transform, c.OnYesBtnClicked);
		c.no = Btn("no", c.RSBG.transform, c.OnNoBtnClicked);
		c.FlyingScore = Go("FlyingScore", canvas);
		c.FlyingScore.AddComponent<Text>();
		c.FlyingScore.AddComponent<Animator>();
		c.FlyingScore.SetActive(false);
		c.bg = Panel(Go("bg", canvas));
		c.AS = canvas.gameObject.AddComponent<AudioSource>();
		// Clip names come in a fixed order, so each AC index names one sound.
		c.AC = new[] { "combo1", "combo2", "combo3", "pickup", "putdown", "gameover", "achievement" }
			.Select(n => new AudioClip { name = n }).ToArray();
		c.UpPoint = Go("UpPoint", canvas, 0, 150);
		c.DownPoint = Go("DownPoint", canvas);
		c.CS = Chinese(canvas);
		c.share = Btn("share", canvas, c.OnShareBtnClicked);
		c.ywng = Img("ywng", canvas);
		var panel = Panel(Go("NewAchievement", canvas));
		c.ygna = Img("ygna", panel.transform);
		// Both animated children of ygna start hidden.
		Go("light", c.ygna.transform).AddComponent<Animator>().gameObject.SetActive(false);
		Go("title", c.ygna.transform).AddComponent<Animator>().gameObject.SetActive(false);
		Btn("close", panel.transform, c.OnCloseBtnClicked);
		c.na = Img("na", panel.transform);
		c.na.gameObject.SetActive(false);
		Btn("home", canvas, c.OnHomeBtnClicked);
		Btn("restart", canvas, c.OnReStartBtnClicked);
	}

	// A piece prefab: its cells first, then Btn whose trigger drives the piece; and its check prefab
	// with plain children at the same offsets.
	static GameObject Piece(string name, int[] ab, Controller c)
	{
		var root = new GameObject(name);
		var boss = root.AddComponent<LandSearcher>();
		boss.Boss = true;
		// A piece with a single pair of numbers, such as One, is flagged as one cell.
		boss.IsOne = ab.Length == 2;
		boss.originalSprite = c.OriginalSprite;
		var check = new GameObject(name + "Check");
		var cf = check.AddComponent<CheckFailure>();
		cf.children = new Transform[ab.Length / 2];
		for (int i = 0; i < ab.Length; i += 2)
		{
			// Maps lattice steps to local units 40 apart: a gives x 40a, and b gives x 20b and y
			// 34.641b. OZ's last pair (2, 1) lands at x 100, y 34.641.
			float x = ab[i] * 40 + ab[i + 1] * 20, y = ab[i + 1] * 34.641f;
			var cell = Img("cell", root.transform, x, y);
			cell.sprite = c.LandDownSprite;
			cell.transform.localScale = new Vector3(0.5f, 0.5f, 1);
			cell.gameObject.AddComponent<LandSearcher>().IsOne = boss.IsOne;
			var collider = cell.gameObject.AddComponent<CircleCollider2D>();
			collider.radius = 20;
			// Physics2D.Step reports only pairs that include a trigger, and board cells are not
			// triggers. These colliders are what let the piece's cells report overlaps with board
			// cells.
			collider.isTrigger = true;
			// Check children copy only the offsets: no image, collider or script.
			cf.children[i / 2] = Go("cell", check.transform, x, y).transform;
		}
		// The player's Drag fires press, drag and release on this trigger, whose target is the
		// boss searcher on the root.
		var trigger = Img("Btn", root.transform).gameObject.AddComponent<EventTrigger>();
		trigger.target = boss;
		trigger.methods = new[] { "OnPointerDown", "OnPointerDrag", "OnPointerUp" };
		boss.Btn = trigger.gameObject;
		// The check prefab is taken out of the scene first and linked from the boss, then the
		// root. Both come back to life only through Instantiate.
		boss.CheckPrefab = Engine.Prefab(check);
		return Engine.Prefab(root);
	}

	/// <summary>
	/// The rtc, watchads and tencent buttons and the new-best image start hidden; the page's script
	/// must activate them before the player prints them.
	/// </summary>
	static void JSPage()
	{
		var canvas = Scene();
		var j = canvas.gameObject.AddComponent<JSPEvents>();
		j.Score = Txt("Score", canvas);
		j.BestScore = Txt("BestScore", canvas);
		j.ResurgenceCount = Txt("ResurgenceCount", canvas);
		j.NewBestScoreImage = Panel(Img("NewBestScoreImage", canvas).gameObject);
		j.CS = Chinese(canvas);
		j.ScoreImage = Img("ScoreImage", canvas);
		j.BestScoreImage = Img("BestScoreImage", canvas);
		j.home = Btn("home", canvas, j.OnHomeBtnClicked);
		j.restart = Btn("restart", canvas, j.OnRestartBtnClicked);
		j.rtc = Btn("rtc", canvas, j.OnRTCBtnClicked);
		j.rtc.gameObject.SetActive(false);
		j.FaceBook = Go("FaceBook", canvas);
		Btn("friends", j.FaceBook.transform, j.OnFirendsBtnClicked);
		j.WatchAds = Btn("watchads", canvas, j.OnWatchAdsBtnClicked).gameObject;
		j.WatchAds.SetActive(false);
		j.TencentShare = Btn("tencent", canvas, j.OnTencentBtnClicked).gameObject;
		j.TencentShare.SetActive(false);
	}
}
