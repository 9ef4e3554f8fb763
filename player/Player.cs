/*
 * Drives the engine from standard input. Open resets Engine, registers the levels, applies SCREEN
 * and loads FirstPage, then each line goes to Command. A command that is understood clicks a
 * button, drags a piece or runs frames. After it, Settle runs frames until Engine is idle and
 * Print writes the screen as text. An unknown command, or one whose target is missing, prints a
 * message and neither settles nor prints.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: opens FirstPage, takes one command a line (click NAME, drag SLOT ROW COL,
/// wait SECONDS, quit), runs frames until the screen is settled and prints it.
/// </summary>
public static class Player
{
	public static void Main()
	{
		Open();
		// Ends at end of input or at a line that reads quit once trimmed; quit is never passed to
		// Command.
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
		{
			Command(line);
		}
	}

	// SCREEN=WIDTHxHEIGHT sets the screen size in pixels.
	public static void Open()
	{
		Engine.Reset();
		Levels.Register();
		// SCREEN=750x1334 gives width 750 and height 1334. A value without x, or with a part that
		// is not a number, throws here.
		var size = Environment.GetEnvironmentVariable("SCREEN")?.Split('x');
		if (size != null)
		{
			Screen.width = int.Parse(size[0]);
			Screen.height = int.Parse(size[1]);
		}
		Engine.Load("FirstPage");
		Settle();
		Print();
	}

	public static void Command(string line)
	{
		// Runs of spaces count as one separator, so extra spaces between words still give the
		// expected word count.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int slot = 0, row = 0, col = 0;
		float seconds = 0;
		if (w.Length == 2 && w[0] == "click")
		{
			// Names repeat across objects, so the first active object of that name in
			// Engine.objects that has a Button is clicked.
			var button = Engine.objects.Where(o => o.name == w[1] && o.activeInHierarchy)
				.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
			if (button == null)
			{
				Console.WriteLine("no active button " + w[1]);
				return;
			}
			// A button that is not interactable is not clicked, but the command still settles and
			// prints.
			if (button.interactable)
			{
				button.onClick.Invoke();
			}
		}
		else if (w.Length == 4 && w[0] == "drag" && int.TryParse(w[1], out slot) && int.TryParse(w[2], out row) && int.TryParse(w[3], out col))
		{
			var c = GameObject.Find("Canvas")?.GetComponent<Controller>();
			// row is checked before Cells[row] is read, and col must be below that row's length,
			// so row 0 takes columns 0 to 4.
			if (c == null || slot < 0 || slot > 2 || row < 0 || row > 8 || col < 0 || col >= Levels.Cells[row].Length)
			{
				Console.WriteLine("no slot " + slot + " or cell " + row + " " + col + " here");
				return;
			}
			Drag(c, c.KVS[c.SearchersOriginalPositions[slot]], Levels.Cells[row][col]);
		}
		else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			Run(seconds);
		}
		else
		{
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Settle();
		Print();
	}

	// Presses the piece, drags it after 0.5 s so that its cell 0 is over the cell, and lets it go.
	static void Drag(Controller c, GameObject piece, GameObject cell)
	{
		var trigger = piece.GetComponent<LandSearcher>().Btn.GetComponent<EventTrigger>();
		// The pointer goes down on the piece itself.
		Input.mousePosition = piece.transform.position;
		trigger.Fire(EventTriggerType.PointerDown);
		Run(0.5f);
		// The pointer goes OffSet below the target cell: with OffSet 100 and a cell at y 368, it
		// would stand at y 268.
		Input.mousePosition = cell.transform.position - Vector3.up * c.OffSet;
		// Each drag event is followed by a frame, so Physics2D.Step sees the moved piece and sends
		// trigger messages.
		for (int i = 0; i < 3; i++)
		{
			trigger.Fire(EventTriggerType.Drag);
			Engine.Frame();
		}
		trigger.Fire(EventTriggerType.PointerUp);
		Engine.Frame();
	}

	public static void Run(float seconds)
	{
		// Loops while i stays below seconds / FrameTime, which gives about 60 frames per second of
		// game time and none for 0 or less.
		for (int i = 0; i < seconds / Engine.FrameTime; i++)
		{
			Engine.Frame();
		}
	}

	// Runs a frame, then more until nothing is pending, 10 s of game time at most.
	static void Settle()
	{
		// i == 0 forces a first frame. Without the 600-frame cap, a timer or tween that never ends
		// would hang the player.
		for (int i = 0; i == 0 || i < 600 && Engine.Busy; i++)
		{
			Engine.Frame();
		}
	}

	static bool OnScreen(GameObject o)
	{
		// The object must lie within 667 of the origin in world y. Objects parked further out,
		// like NoMoreValid at y 1000, count as hidden.
		return o.activeInHierarchy && Math.Abs(o.transform.position.y) < 667;
	}

	public static void Print()
	{
		Console.WriteLine("== " + Engine.level);
		var shown = Engine.objects.Where(OnScreen).ToList();
		foreach (var text in shown.Select(o => o.GetComponent<Text>()).Where(t => t != null))
		{
			Console.WriteLine(text.name + ": " + text.text);
		}
		// Each button prints its art suffix, plus (off) when it is not interactable.
		Console.WriteLine("[buttons]" + string.Concat(shown.Select(o => o.GetComponent<Button>()).Where(b => b != null)
			.Select(b => " " + b.name + Art(b.GetComponent<Image>()) + (b.interactable ? "" : "(off)"))));
		Console.WriteLine("[panels]" + string.Concat(Levels.Panels.Where(OnScreen).Select(p => " " + p.name)));
		// Images whose art or tint differ from what the level built, but board and piece cells.
		Console.WriteLine("[images]" + string.Concat(shown.Where(o => o.GetComponent<Button>() == null && o.name != "cell")
			.Select(o => o.GetComponent<Image>()).Where(i => i != null && Art(i) != "").Select(i => " " + i.name + Art(i))));
		var outline = GameObject.Find("outline")?.GetComponent<RectTransform>();
		// Printed only once a script has moved the outline's offsets.
		if (outline != null && (outline.offsetMin.y != 0 || outline.offsetMax.y != 0))
		{
			Console.WriteLine("[outline] bottom " + outline.offsetMin.y + " top " + outline.offsetMax.y);
		}
		var c = GameObject.Find("Canvas")?.GetComponent<Controller>();
		// Only the game page has a Controller, and KVS stays null until its script fills it.
		if (c == null || c.KVS == null)
		{
			return;
		}
		for (int r = 0; r < 9; r++)
		{
			// Indenting by |r - 4| draws the hexagon. A . is an untouched cell, a + is a
			// translucent one, and a # is one with other art.
			Console.WriteLine(new string(' ', Math.Abs(r - 4)) + string.Join(" ", Levels.Cells[r].Select(o => o.GetComponent<Image>())
				.Select(i => i.sprite == c.OriginalSprite ? "." : i.color.a < 1 ? "+" : "#")));
		}
		// Slots print in SearchersOriginalPositions order: - when empty, otherwise name@angle in
		// degrees from 0 to 359.
		Console.WriteLine("[pieces]" + string.Concat(c.SearchersOriginalPositions.Select(p => c.KVS[p])
			.Select(p => p == null ? " -" : " " + p.name + "@" + (int)p.transform.rotation.eulerAngles.z)));
	}

	/// <summary>
	/// Empty when the sprite is named after the image and the tint is white. A red of 0.5 prints
	/// 7F, since 127.5 is cut to 127, and alpha is never shown.
	/// </summary>
	static string Art(Image image)
	{
		var c = image.color;
		return (image.sprite == null || image.sprite.name == image.name ? "" : "(" + image.sprite.name + ")")
			+ (c.r == 1 && c.g == 1 && c.b == 1 ? "" : string.Format("#{0:X2}{1:X2}{2:X2}", (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255)));
	}
}
