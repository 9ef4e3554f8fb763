/*
 * Tests for the game page, driven through Play's helpers. Game opens the page with a seeded
 * random. Occupy and Pieces save a board and waiting pieces to PlayerPrefs, Reopen goes home and
 * back so the page loads them, and Do sends "click" and "drag slot row col" commands. Results are
 * read from the Controller, from its LandManager's three line maps, from the Board string of cell
 * sprites, from PlayerPrefs and from printed sound and SDK lines. Cells are named by a row digit
 * and a column digit into Levels.Cells, whose rows hold 5 to 9 cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class GamePageTests : Play
{
	// The nine cells of each axis' longest line, in row-column pairs.
	const string Row4 = "40 41 42 43 44 45 46 47 48", Left4 = "04 14 24 34 44 53 62 71 80", Right4 = "00 11 22 33 44 54 64 74 84";

	static bool In(string cells, int r, int c)
	{
		// A cell matches when its "rc" pair appears in the list, e.g. r=4, c=3 gives "43".
		return cells.Split(' ').Contains("" + r + c);
	}

	// The hex lattice's three-colouring: cells of one colour never touch, and every line holds some.
	static bool ColourZero(int r, int c)
	{
		// a and b are skewed coordinates for the cell. For cell 44, a=0 and b=0, giving colour
		// zero. For cell 40, a=-4 and b=0, and -4 % 3 is -1 in C#, so the +3 and second % 3 give 2
		// and the cell is not colour zero.
		int a = r <= 4 ? c - 4 : c + r - 8, b = 4 - r;
		return ((a - b) % 3 + 3) % 3 == 0;
	}

	static int[] Lengths(GameObject[,] map)
	{
		// Counts the non-null slots in each of the map's nine rows; each row holds one line.
		return Enumerable.Range(0, 9).Select(i => Enumerable.Range(0, 9).Count(j => map[i, j] != null)).ToArray();
	}

	[Fact]
	public void BoardMapsEveryAxisIntoLinesOfFiveToNine()
	{
		var lm = Game().lm;
		foreach (var map in new[] { lm.container, lm.container_left, lm.container_right })
		{
			// All three axes must cut the board into lines whose lengths rise 5 to 9 and fall back
			// to 5.
			Assert.Equal(new[] { 5, 6, 7, 8, 9, 8, 7, 6, 5 }, Lengths(map));
		}
	}

	[Theory]
	[InlineData(0, 1, "10 11 12 13 14 15")]
	[InlineData(0, 6, "60 61 62 63 64 65 66")]
	[InlineData(1, 1, "01 11 21 31 41 50")]
	[InlineData(1, 5, "15 25 35 45 54 63 72 81")]
	[InlineData(2, 0, "04 15 26 37 48")]
	[InlineData(2, 6, "20 31 42 52 62 72 82")]
	public void BoardMapsHoldEachLinesCellsInOrder(int axis, int line, string cells)
	{
		var lm = Game().lm;
		var map = new[] { lm.container, lm.container_left, lm.container_right }[axis];
		Assert.Equal(cells.Split(' ').Select(rc => Levels.Cells[rc[0] - '0'][rc[1] - '0']), Enumerable.Range(0, 9).Select(j => map[line, j]).Where(o => o != null));
	}

	[Fact]
	public void DraggedPiecePreviewsOnFreeCellsAndIsPlacedWhereItFits()
	{
		Pieces("OO", "OO", "OO");
		var c = Game();
		// SearchersOriginalPositions lists the waiting slots in order, and KVS maps a slot to the
		// piece sitting there.
		var piece = c.KVS[c.SearchersOriginalPositions[0]].GetComponent<LandSearcher>();
		var trigger = piece.Btn.GetComponent<EventTrigger>();
		Input.mousePosition = piece.transform.position;
		trigger.Fire(EventTriggerType.PointerDown);
		Player.Run(0.5f);
		// The pointer is put OffSet below cell 42. The drop then fills cells 42 to 45, as the
		// Board string shows.
		Input.mousePosition = Levels.Cells[4][2].transform.position - Vector3.up * c.OffSet;
		trigger.Fire(EventTriggerType.Drag);
		Player.Run(0.1f);
		trigger.Fire(EventTriggerType.Drag);
		Player.Run(0.1f);
		var preview = Levels.Cells[4][5].GetComponent<Image>();
		// A free cell under the dragged piece previews the landed sprite at half alpha.
		Assert.Equal((c.LandDownSprite, 0.5f), (preview.sprite, preview.color.a));
		trigger.Fire(EventTriggerType.PointerUp);
		Player.Run(0.1f);
		Assert.Equal("...../....../......./......../..####.../......../......./....../.....", Board());
		// Each placed cell is saved as "IsOccupied" plus its row and column digits.
		Assert.Equal(1, PlayerPrefs.GetInt("IsOccupied45"));
		Assert.Contains("[sound] putdown", Printed.ToString());
	}

	[Theory]
	[InlineData("One", 4, 4)]
	[InlineData("OO", 4, 6)]
	public void DropThatDoesNotFitGoesBackAndSavesNothing(string name, int row, int col)
	{
		Game();
		// Cell 44 is already taken, and neither drop tested here fits.
		Occupy((r, c) => r == 4 && c == 4);
		Pieces(name);
		var c = Reopen();
		Do("drag 0 " + row + " " + col);
		var piece = c.KVS[c.SearchersOriginalPositions[0]];
		// The piece returns to slot 0's local position (-240, -520).
		Assert.Equal((-240f, -520f), (piece.transform.localPosition.x, piece.transform.localPosition.y));
		Assert.Equal("...../....../......./......../....#..../......../......./....../.....", Board());
		Assert.Equal(0, PlayerPrefs.GetInt("IsOccupied46"));
	}

	[Fact]
	public void RefillMovesPiecesLeftAndSavesTheNewOne()
	{
		Pieces("One", "OO", "TT");
		var c = Game();
		Do("drag 0 4 4");
		var slots = c.SearchersOriginalPositions.Select(p => c.KVS[p]).ToArray();
		// After slot 0 is used, the other pieces move one slot left and a new piece fills slot 2.
		// Its name and whole-degree z rotation are saved under index 2.
		Assert.Equal(new[] { "OO", "TT" }, slots.Take(2).Select(p => p.name));
		Assert.Equal((-240f, -520f), (slots[0].transform.localPosition.x, slots[0].transform.localPosition.y));
		Assert.Equal(slots[2].name, PlayerPrefs.GetString("Name2"));
		Assert.Equal((int)slots[2].transform.rotation.eulerAngles.z, PlayerPrefs.GetInt("rotation2"));
		Assert.Equal("OO", PlayerPrefs.GetString("Name0"));
	}

	[Fact]
	public void RandomPiecesComeAtAllSixAngles()
	{
		var c = Game();
		var angles = new HashSet<int>();
		for (int i = 0; i < 200; i++)
		{
			// Each read of RandomGetter is expected to give a new piece. Over 200 reads, all six
			// 60-degree turns must show up.
			angles.Add((int)Math.Round(c.RandomGetter.transform.rotation.eulerAngles.z));
		}
		Assert.Equal(new[] { 0, 60, 120, 180, 240, 300 }, angles.OrderBy(a => a));
	}

	[Theory]
	[InlineData(Row4, 4, 0)]
	[InlineData(Left4, 0, 4)]
	[InlineData(Right4, 0, 0)]
	public void FullLineInEachDirectionIsClearedAndScored(string line, int row, int col)
	{
		Game();
		// Every cell of the line except the target is filled, so dropping the single-cell piece on
		// the target completes the line.
		Occupy((r, c) => In(line, r, c) && !(r == row && c == col));
		Pieces("One");
		Assert.False(Reopen().lm.IsSomeRowOrColFilled());
		Do("drag 0 " + row + " " + col);
		Assert.Equal("...../....../......./......../........./......../......./....../.....", Board());
		// A nine-cell line scores 81, and its cells are saved as free again.
		Assert.Equal((81, 0), (PlayerPrefs.GetInt("Score"), PlayerPrefs.GetInt("IsOccupied" + row + col)));
		Assert.Equal("81", GameObject.Find("ScoreText").GetComponent<Text>().text);
		Assert.Contains("[sound] combo1", Printed.ToString());
	}

	[Fact]
	public void SecondLineOfAComboCountsTwiceAndScoreFliesFromItsMiddle()
	{
		Game();
		// Besides row 4, the cells 03 13 23 33 43 52 61 70 form an eight-cell line through 43.
		// Dropping on 43 completes both lines at once.
		Occupy((r, c) => In(Row4 + " 03 13 23 33 52 61 70", r, c) && !(r == 4 && c == 3));
		Pieces("One");
		var c = Reopen();
		Do("drag 0 4 3");
		// 81 for the first line plus 64 doubled for the second gives 209.
		Assert.Equal(81 + 2 * 64, c.score);
		Assert.Equal("128", c.FlyingScore.GetComponent<Text>().text);
		// The flying text shows only the second line's 128 and sits at the x of cell 43, where the
		// two lines meet.
		Assert.Equal(Levels.Cells[4][3].transform.position.x, c.FlyingScore.transform.position.x);
		Assert.Contains("[sound] combo2", Printed.ToString());
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(60, false)]
	public void IsFailedOnlyWhenNoWaitingPieceFitsAtItsRotation(int rotation, bool failed)
	{
		Game();
		// The free cells are the isolated colour-zero ones plus the run 04 14 24 34 44 on the
		// Left4 line (44 is colour zero). A piece can fit only if its rotation lies along that
		// run.
		Occupy((r, c) => !ColourZero(r, c) && !In("04 14 24 34", r, c));
		Pieces("OO", "OO", "OO");
		// Only slot 2's rotation changes; per the data, 0 fits nowhere and 60 fits the run.
		PlayerPrefs.SetInt("rotation2", rotation);
		Assert.Equal(failed, Reopen().IsFailed);
	}

	[Fact]
	public void GameOverLocksPiecesSavesBestResetsAndOpensTheGameOverPage()
	{
		Game();
		// The free cells are the colour-zero ones plus the run 40 to 44 on row 4. After slot 0
		// lands at 40, no waiting piece can fit anywhere.
		Occupy((r, c) => !ColourZero(r, c) && !(r == 4 && c < 4));
		Pieces("OO", "OO", "OO");
		PlayerPrefs.SetInt("Score", 100);
		var c = Reopen();
		var trigger = c.KVS[c.SearchersOriginalPositions[1]].GetComponent<LandSearcher>().Btn.GetComponent<EventTrigger>();
		Do("drag 0 4 0");
		Assert.False(trigger.enabled);
		// NoMoreValid ends at world y -20, within three decimal places.
		Assert.Equal(-20f, c.NoMoreValid.transform.position.y, 3);
		Assert.Contains("[sound] gameover", Printed.ToString());
		Assert.Equal(100, PlayerPrefs.GetInt("BestScore"));
		// Game over clears the session keys after saving 100 as the best score, then loads the
		// game-over page showing 100.
		Assert.False(PlayerPrefs.HasKey("IsOccupied00") || PlayerPrefs.HasKey("Score"));
		Assert.Equal("JSPage", Engine.level);
		Assert.Equal("100", GameObject.Find("Score").GetComponent<Text>().text);
	}

	[Fact]
	public void ScorePassingAThresholdSavesAndShowsTheNextTitle()
	{
		Game();
		Occupy((r, c) => r == 4 && c < 8);
		Pieces("One");
		PlayerPrefs.SetInt("Score", 990);
		Reopen();
		// Completing row 4 adds 81, taking 990 to 1071. This passes the first threshold and saves
		// flag 0 with "Rookie".
		Do("drag 0 4 8");
		Assert.Equal((0, "Rookie"), (PlayerPrefs.GetInt("flag"), PlayerPrefs.GetString("Achievement")));
		Assert.True(Active("NewAchievement"));
		Assert.Equal("CS.rookie", GameObject.Find("na").GetComponent<Image>().sprite.name);
		Assert.Contains("[sound] achievement", Printed.ToString());
		Do("click close");
		Assert.False(Active("NewAchievement"));
	}

	[Fact]
	public void TitlesAdvanceOneStepAtATimeAndASavedFlagKeepsLowerOnesQuiet()
	{
		PlayerPrefs.SetInt("Score", 3500);
		Game();
		// Opening with 3500 saved gives flag 1 and "Senior".
		Assert.Equal((1, "Senior"), (PlayerPrefs.GetInt("flag"), PlayerPrefs.GetString("Achievement")));
		PlayerPrefs.SetString("Achievement", "Master");
		Reopen();
		// With flag 1 saved, reopening does not award Senior again, so the hand-set Master stays.
		Assert.Equal("Master", PlayerPrefs.GetString("Achievement"));
	}

	[Fact]
	public void RestartAsksThenResetsAndHomeGoesToTheTitlePage()
	{
		PlayerPrefs.SetInt("Score", 50);
		Game();
		// Answering no closes the RSBG dialog and leaves the score alone.
		Do("click restart", "click no");
		Assert.False(Active("RSBG"));
		Assert.Equal("50", GameObject.Find("ScoreText").GetComponent<Text>().text);
		Do("click restart", "click yes");
		Assert.Equal("0", GameObject.Find("ScoreText").GetComponent<Text>().text);
		Do("click home");
		Assert.Equal("FirstPage", Engine.level);
	}

	[Fact]
	public void ReopeningRestoresBoardPiecesAndScore()
	{
		Pieces("One", "OO", "TT");
		PlayerPrefs.SetInt("Score", 7);
		var c = Game();
		Do("drag 0 4 4");
		// Records each waiting piece's name and z rotation before the page is reloaded.
		var pieces = c.SearchersOriginalPositions.Select(p => c.KVS[p].name + c.KVS[p].transform.rotation.eulerAngles.z).ToArray();
		c = Reopen();
		Assert.Equal("...../....../......./......../....#..../......../......./....../.....", Board());
		Assert.Equal(pieces, c.SearchersOriginalPositions.Select(p => c.KVS[p].name + c.KVS[p].transform.rotation.eulerAngles.z));
		Assert.Equal("7", c.ScoreText.text);
	}

	[Theory]
	[InlineData("zh-CN", "[sdk] TencentShare 70")]
	[InlineData("en-US", "[sdk] FBShare")]
	public void ShareUsesTencentForSimplifiedChineseElseFacebook(string culture, string call)
	{
		PlayerPrefs.SetInt("BestScore", 70);
		Chinese(culture);
		Game();
		// The Tencent share carries the saved best score of 70.
		Do("click share");
		Assert.Contains(call, Printed.ToString());
	}

	[Theory]
	[InlineData(1125, 2436, 40, -88)]
	[InlineData(2436, 1125, 0, 0)]
	public void OutlineIsInsetOnAPortraitIPhoneXOnly(int width, int height, float bottom, float top)
	{
		// The screen size must be set before the page opens.
		Screen.width = width;
		Screen.height = height;
		var c = Game();
		// The 1125x2436 portrait screen raises the bottom edge by 40 and lowers the top by 88.
		// Swapping the sides to landscape leaves both edges at 0.
		Assert.Equal(bottom, c.outline.offsetMin.y, 3);
		Assert.Equal(top, c.outline.offsetMax.y, 3);
	}
}
