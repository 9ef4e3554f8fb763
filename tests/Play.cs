/*
 * Base class for every test class here. The constructor points PlayerPrefs at a new temporary
 * file, resets the scripts' static fields, the screen size and the UI culture, and captures the
 * console into Printed. Dispose restores the console and deletes the file. Because this state is
 * process-wide, test parallelization is turned off. The helpers open pages, save a board and
 * waiting pieces the way the game does, and read the board back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the player, with PlayerPrefs in a fresh file and the scripts'
// static fields back at their start values.
public abstract class Play : IDisposable
{
	/// <summary>
	/// The real console, kept so Dispose can restore it.
	/// </summary>
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter Printed = new StringWriter();

	protected Play()
	{
		// Each test gets a different path, so the stub's Load sees a changed path and rereads the
		// prefs instead of keeping the last test's values.
		Environment.SetEnvironmentVariable("PLAYER_PREFS", Path.GetTempFileName());
		Controller.IsLandDownSuccessfully = false;
		JSPEvents.score = 0;
		JSPEvents.IsSuperBestScore = false;
		FirstPageEvents.IsNotFirstTime = false;
		Screen.width = 750;
		Screen.height = 1334;
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Console.SetOut(Printed);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(Environment.GetEnvironmentVariable("PLAYER_PREFS"));
	}

	protected static void Do(params string[] commands)
	{
		foreach (var command in commands)
		{
			Player.Command(command);
		}
	}

	// Opens the game page, its new pieces drawn with this seed.
	protected static Controller Game(int seed = 1)
	{
		// Seeding makes the drawn pieces the same on every run.
		UnityEngine.Random.InitState(seed);
		Player.Open();
		Do("click start");
		return GameObject.Find("Canvas").GetComponent<Controller>();
	}

	protected static Controller Reopen()
	{
		// Going home and starting again makes the page reload whatever was saved in between.
		Do("click home", "click start");
		return GameObject.Find("Canvas").GetComponent<Controller>();
	}

	protected static void Pieces(params string[] names)
	{
		for (int i = 0; i < names.Length; i++)
		{
			PlayerPrefs.SetString("Name" + i, names[i]);
			// Saves every listed piece at rotation 0; tests that need another angle overwrite the
			// key afterwards.
			PlayerPrefs.SetInt("rotation" + i, 0);
		}
	}

	// Saves the cells for which occupied(row, col) holds as the game does, in all three maps.
	protected static void Occupy(Func<int, int, bool> occupied)
	{
		// Needs the game page open, since the maps come from the Canvas's LandManager; so tests
		// call Game before Occupy.
		var lm = GameObject.Find("Canvas").GetComponent<LandManager>();
		for (int i = 0; i < 9; i++)
		{
			for (int j = 0; j < Levels.Cells[i].Length; j++)
			{
				int value = occupied(i, j) ? 1 : 0;
				PlayerPrefs.SetInt("IsOccupied" + i + j, value);
				foreach (var (map, key) in new[] { (lm.container_left, "IsOccupied_left"), (lm.container_right, "IsOccupied_right") })
				{
					for (int k = 0; k < 81; k++)
					{
						// Scans all 81 slots of the 9x9 map for the cell. The matching slot's row
						// and column give the key, e.g. k=40 gives "IsOccupied_left44".
						if (map[k / 9, k % 9] == Levels.Cells[i][j])
						{
							PlayerPrefs.SetInt(key + k / 9 + k % 9, value);
						}
					}
				}
			}
		}
	}

	protected static string Board()
	{
		return string.Join("/", Levels.Cells.Select(row => string.Concat(row.Select(c =>
			c.GetComponent<Image>().sprite.name == "OriginalSprite" ? '.' : '#'))));
	}

	protected static bool Active(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static void Chinese(string culture = "zh-CN")
	{
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
	}
}
