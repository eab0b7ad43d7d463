/*
 * Drives the program through its shared static state and single window, rerunning the runtime and
 * data start-up before each test. Each test reads back fields, the key file or pixels of the
 * off-screen picture. Steps that wait for input run on background threads and are fed through a
 * Console.In replacement or by calling the key handler directly, as window events would.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using MathCourse;
using Xunit;
using static GraphABC.GraphABC;

// The tests share the program's static state and its one window.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class CourseMainTests
{
	public CourseMainTests ()
	{
		CourseMain.InitializeRuntime ();
		CourseMain.InitializeData ();
	}
	// Gives one line, then blocks as a user who types nothing more would.
	class OneLine : TextReader
	{
		public ManualResetEvent AskedAgain = new ManualResetEvent (false);
		int calls;

		public override string ReadLine ()
		{
			// Only the first call gives a line; a second call means the screen asked again, so it
			// signals AskedAgain and parks the thread for good.
			if (calls++ == 0) return "wrong key";
			AskedAgain.Set ();
			Thread.Sleep (Timeout.Infinite);
			return null;
		}
	}
	[Fact]
	public void InitializeRuntimeOpensTheWindowOnce ()
	{
		CourseMain.InitializeRuntime ();
		Assert.True (WindowWidth () > 0);
		Assert.Equal ("ru", PABCSystem.PABCSystem.__CONFIG__ ["locale"]);
	}
	[Fact]
	public void LicenceScreenRefusesAWrongKeyAndStoresTheTypedLine ()
	{
		// Starts from an empty key file so the typed line must end up as its first line.
		File.WriteAllText ("mat.key", "");
		OneLine input = new OneLine ();
		Console.SetIn (input);
		Thread licence = new Thread (CourseMain.zebra) { IsBackground = true };
		licence.Start ();
		Assert.True (input.AskedAgain.WaitOne (20000));
		Assert.Equal ("wrong key", File.ReadAllLines ("mat.key") [0]);
	}
	[Fact]
	public void InitPrimArrayClearsAllEntries ()
	{
		CourseMain.prim1.NullBasedArray [99] = "x";
		CourseMain.InitPrimArray ();
		Assert.All (CourseMain.prim1.NullBasedArray, s => Assert.Equal ("", s));
	}
	[Fact]
	public void MenusHighlightTheSelectedRow ()
	{
		// Solid brush so that row fills are plain colours. With menu_per, row n is probed at y =
		// 425 + 40n + 15, so row 2 is at 520 and row 3 at 560. With menugl1 and menugl2, row n is
		// at y = 40n - 5, so row 7 is at 275, row 1 at 35 and row 5 at 195.
		SetBrushStyle (GraphABC.BrushStyleType.bsSolid);
		CourseMain.SelectedMenu = 2;
		CourseMain.menu_per (3);
		Assert.Equal (Color.Yellow.ToArgb (), GetPixel (595, 425 + 2 * 40 + 15).ToArgb ());
		Assert.Equal (Color.Blue.ToArgb (), GetPixel (595, 425 + 3 * 40 + 15).ToArgb ());
		CourseMain.SelectedMenu = 7;
		CourseMain.menugl1 (7);
		Assert.Equal (Color.Yellow.ToArgb (), GetPixel (645, 7 * 40 - 5).ToArgb ());
		Assert.Equal (Color.Blue.ToArgb (), GetPixel (645, 1 * 40 - 5).ToArgb ());
		CourseMain.SelectedMenu = 1;
		CourseMain.menugl2 (5);
		Assert.Equal (Color.Yellow.ToArgb (), GetPixel (645, 1 * 40 - 5).ToArgb ());
		Assert.Equal (Color.Blue.ToArgb (), GetPixel (645, 5 * 40 - 5).ToArgb ());
	}
	[Fact]
	public void KeyDownWrapsAtBothEnds ()
	{
		CourseMain.max = 3;
		CourseMain.SelectedMenu = 1;
		// 38 and 40 are the up and down arrow key codes. With max 3, up from 1 wraps to 3 and down
		// from 3 wraps back to 1, and key_old keeps the last code.
		CourseMain.KeyDown (38);
		Assert.Equal (3, CourseMain.SelectedMenu);
		CourseMain.KeyDown (40);
		Assert.Equal (1, CourseMain.SelectedMenu);
		Assert.Equal (40, CourseMain.key_old);
	}
	[Fact]
	public void MouseDownConfirmsOnlyALeftClickWhenArmed ()
	{
		// With ClickState 0 the click is ignored. With ClickState 5, a right click (2) only clears
		// ClickState, while a left click (1) also sets LastChar to 13.
		CourseMain.LastChar = (char)249;
		CourseMain.ClickState = 0;
		CourseMain.MouseDown (10, 20, 1);
		Assert.Equal (249, CourseMain.LastChar);
		CourseMain.ClickState = 5;
		CourseMain.MouseDown (10, 20, 2);
		Assert.Equal (249, CourseMain.LastChar);
		Assert.Equal (0, CourseMain.ClickState);
		CourseMain.ClickState = 5;
		CourseMain.MouseDown (10, 20, 1);
		Assert.Equal (13, CourseMain.LastChar);
		Assert.Equal (0, CourseMain.ClickState);
	}
	// Runs the table on its own thread, as the window's events would find the program waiting.
	static Thread ShowTable (int rezult)
	{
		CourseMain.LastChar = (char)0;
		Thread table = new Thread (() => CourseMain.ShowResultsTable (rezult)) { IsBackground = true };
		table.Start ();
		return table;
	}
	// Gives Enter through Keypress once sum holds the average, until the table returns.
	static void PressEnterUntilDone (Thread table, double average)
	{
		// Enter is given only once sum equals the expected average; 400 rounds of up to 50 ms
		// bound the wait at about 20 seconds.
		for (int i = 0; i < 400 && table.IsAlive; i++) {
			if (CourseMain.sum == average) CourseMain.Keypress ((char)13);
			table.Join (50);
		}
		Assert.False (table.IsAlive);
	}
	[Fact]
	public void ResultsTableTurnsPagesOfThirteenAndAveragesTheMarks ()
	{
		for (int i = 1; i <= 14; i++) {
			CourseMain.tema.NullBasedArray [i - 1] = "Тема " + i;
			// tema entries fill slots 0 to 13 and otm marks slots 1 to 14, so i = 14 is the single
			// mark left for the second page.
			CourseMain.otm.NullBasedArray [i] = i % 3 == 1 ? 7 : 8;
		}
		Thread table = ShowTable (14);
		// Five 7s and eight 8s close the first page.
		SpinWait.SpinUntil (() => CourseMain.sum == 99 && CourseMain.LastChar == 249, 10000);
		Thread.Sleep (300);
		Assert.True (table.IsAlive);
		Assert.Equal (99, CourseMain.sum);
		CourseMain.Keypress ((char)13);
		// 107 / 14 = 7.64 rounds to 7.6.
		PressEnterUntilDone (table, 7.6);
		Assert.Equal (7.6, CourseMain.sum);
		PressEnterUntilDone (ShowTable (0), 0);
		Assert.Equal (0, CourseMain.sum);
	}
}
