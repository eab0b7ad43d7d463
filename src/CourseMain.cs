/*
 * Runs a menu launcher for math exercise programs. It first compares a stored key with a value
 * derived from the processor ID, then draws a title screen and a main menu, then an algebra or
 * geometry submenu, and finally starts the chosen topic's executable. The input handlers only
 * write shared static fields (key_old, LastChar, MouseX, MouseY, ClickState). Polling loops in
 * RunApplication read those fields every 100 ms and redraw the menu; LastChar becoming 13 confirms
 * the highlighted item. ShowResultsTable draws a paged score table from tema and otm.
 * InitializeRuntime and InitializeData prepare the runtime and the DataFile, tema, prim1 and otm
 * objects the other methods use.
 */
using static PABCSystem.PABCSystem;
using static GraphABC.GraphABC;
using System;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Management;
using GraphABC;
using Color = System.Drawing.Color;

namespace MathCourse
{
	[BuildInfo]
	public partial class CourseMain
	{
		/// <summary>
		/// Last key code from KeyDown. The polling loops swap it for 20, which matches neither
		/// arrow code, so each arrow press causes at most one redraw.
		/// </summary>
		public static int key_old;
		/// <summary>
		/// 1-based index of the highlighted item. KeyDown keeps it in 1..max.
		/// </summary>
		public static int SelectedMenu;
		/// <summary>
		/// Item count of the menu drawn last, set by the menu drawing methods so that KeyDown wraps
		/// over the right range.
		/// </summary>
		public static int max;
		/// <summary>
		/// These two hold SelectedMenu as returned by the submenu and main-menu drawing methods;
		/// the value current when Enter arrives picks the action.
		/// </summary>
		public static int MenuChoice;
		public static int MainMenuChoice;
		public static int MouseX;
		public static int MouseY;
		/// <summary>
		/// Set to 5 when hovering moves the highlight; MouseDown turns a left click into Enter only
		/// while it is 5.
		/// </summary>
		public static int ClickState;
		/// <summary>
		/// Centering offset of the 800x600 drawing area; the mouse hit boxes in RunApplication are
		/// shifted by these offsets.
		/// </summary>
		public static int WindowOffsetX;
		public static int WindowOffsetY;
		public static string ValueText;
		public static PABCSystem.Text DataFile;
		/// <summary>
		/// The value 13 (Enter) ends every wait loop. Before waiting, the code resets it to
		/// Chr(249) so an earlier Enter does not count.
		/// </summary>
		public static Char LastChar;
		public static Picture Pict3;
		public static Picture PictKubik;
		/// <summary>
		/// Running total of scores in ShowResultsTable, replaced by the rounded average at the end.
		/// </summary>
		public static double sum;
		public static bool IsInitialized;

		/// <summary>
		/// A left click confirms only if a hover changed the highlight since the last click; any
		/// click clears ClickState, so clicking again on the same item needs a new hover first.
		/// </summary>
		public static void MouseDown (int x, int y, int mb)
		{
			MoveTo (x, y);
			MouseX = x;
			MouseY = y;
			if ((mb == 1) && (ClickState == 5)) LastChar = Chr (13);
			ClickState = 0;
		}
		/// <summary>
		/// Only records the position; the polling loops do the hit testing.
		/// </summary>
		public static void MouseMove (int x, int y, int mb)
		{
			MoveTo (x, y);
			MouseX = x;
			MouseY = y;
		}
		/// <summary>
		/// Clears slots 0..99 of prim1, so prim1 must already exist (InitializeData) and hold at
		/// least 100 entries.
		/// </summary>
		public static void InitPrimArray ()
		{
			for (int i = 0; i < 100; i++) prim1.NullBasedArray [i] = "";
		}
		/// <summary>
		/// Redraws the framed background over the 800x600 area and resets the title and window
		/// position on every call.
		/// </summary>
		public static void DrawWindowFrame ()
		{
			SetWindowTitle ("Математика 8. Авторы: Иванов Иван Иванович, Петрова Мария Сергеевна, 2024 год");
			CenterWindow ();
			// It leaves a hatched brush and pen width 10 in place, which is why callers switch
			// back to a solid brush before drawing menus.
			SetBrushStyle (BrushStyleType.bsHatch);
			SetBrushColor (Color.LightBlue);
			SetPenColor (Color.Red);
			SetPenWidth (10);
			Rectangle (1, 1, 799, 599);
			SetPenColor (Color.Green);
			Rectangle (10, 10, 790, 590);
			SetWindowIsFixedSize (true);
		}
		/// <summary>
		/// 38 and 40 are the Up and Down virtual key codes; other keys only update key_old.
		/// </summary>
		public static void KeyDown (int Key1)
		{
			switch (Key1) {
				case 38:
					SelectedMenu--;
					break;
				case 40:
					SelectedMenu++;
					break;
			}

			key_old = Key1;
			// Wraps the highlight: with max 3, Down from 3 gives 4 and becomes 1; Up from 1 gives
			// 0 and becomes 3.
			if (SelectedMenu > max) SelectedMenu = 1;
			if (SelectedMenu == 0) SelectedMenu = max;
		}
		/// <summary>
		/// Stores the typed character, so Enter sets LastChar to 13 and ends a wait loop.
		/// </summary>
		public static void Keypress (char Key)
		{
			LastChar = Key;
		}
		/// <summary>
		/// Draws rows 1..rezult: the number, the topic tema[i-1] and the score otm[i] rounded to
		/// one decimal. Note that tema is indexed from 0 and otm from 1. It then shows the average
		/// and waits for Enter.
		/// </summary>
		public static void ShowResultsTable (int rezult)
		{
			sum = 0;
			DrawWindowFrame ();
			// Row slot on the current page; each row's top is y*40.
			int y = 1;
			SetBrushStyle (BrushStyleType.bsSolid);
			SetBrushColor (Color.Yellow);
			Font ().Color = Color.Black;
			Font ().Size = 11;
			Font ().Style = FontStyleType.fsBold;
			TextOut (335, 19, " Таблица   результатов ");
			for (Int32 i = 1; i <= rezult; i++) {
				// Every 13th item closes a page. Items 1..12 raise y from 1 to 13, item 13 is
				// drawn at y=13 (top 520), then the code waits for Enter and starts a new page at
				// y=1.
				if (i % 13 != 0) {
					Font ().Size = 14;
					SetBrushColor (Color.Blue);
					Font ().Color = Color.Yellow;
					Str (i, ref ValueText);
					FillRoundRect (150, y * 40, 190, 30 + y * 40, 10, 10);
					TextOut (160, 4 + y * 40, ValueText);
					FillRoundRect (200, y * 40, 650, 30 + y * 40, 10, 10);
					TextOut (210, 4 + y * 40, tema.NullBasedArray[i - 1]);
					// Round gives a whole number, so multiplying by 10 and dividing by 10d keeps
					// one decimal: 7.46 becomes 74.6, then 75, then 7.5.
					Str (Round (otm.NullBasedArray[i] * 10) / 10d, ref ValueText);
					FillRoundRect (660, y * 40, 720, 30 + y * 40, 10, 10);
					TextOut (670, 4 + y * 40, ValueText);
					y++;
					sum = sum + otm.NullBasedArray[i];
				} else {
					Font ().Size = 14;
					SetBrushColor (Color.Blue);
					Font ().Color = Color.Yellow;
					Str (i, ref ValueText);
					FillRoundRect (150, y * 40, 190, 30 + y * 40, 10, 10);
					TextOut (160, 4 + y * 40, ValueText);
					FillRoundRect (200, y * 40, 650, 30 + y * 40, 10, 10);
					TextOut (210, 4 + y * 40, tema.NullBasedArray[i - 1]);
					Str (Round (otm.NullBasedArray[i] * 10) / 10d, ref ValueText);
					FillRoundRect (660, y * 40, 720, 30 + y * 40, 10, 10);
					TextOut (670, 4 + y * 40, ValueText);
					sum = sum + otm.NullBasedArray[i];
					// Polls without sleeping until Keypress or MouseDown, running on input events,
					// puts 13 into LastChar.
					LastChar = Chr (249);
					Font ().Size = 13;
					Font ().Style = FontStyleType.fsBold;
					TextOut (220, 555, " Для продолжения нажмите клавишу ENTER ");
					while (!(Ord (LastChar) == 13)) {
					}
					LastChar = Chr (249);
					// Fresh page: the frame is redrawn and rows restart at the top slot.
					y = 1;
					DrawWindowFrame ();
					SetBrushStyle (BrushStyleType.bsSolid);
					SetBrushColor (Color.DarkGreen);
					Font ().Color = Color.Yellow;
					Font ().Size = 12;
					Font ().Style = FontStyleType.fsBold;
					TextOut (345, 19, " Таблица   результатов ");
				}
			}
			// If rezult is a multiple of 13, this average row lands at y=1 on an otherwise empty
			// page.
			Font ().Size = 14;
			SetBrushColor (Color.DarkGreen);
			Font ().Color = Color.Yellow;
			FillRoundRect (200, y * 40, 620, 30 + y * 40, 10, 10);
			TextOut (210, 4 + y * 40, "Средняя отметка за урок:");
			// Math.Max makes rezult 0 give 0 instead of dividing by zero. Scores 7, 8.5 and 9 give
			// 24.5/3 = 8.1667, then 81.667, then 82, then 8.2.
			sum = Round (sum / Math.Max (rezult, 1) * 10) / 10d;
			Str (sum, ref ValueText);
			FillRoundRect (630, y * 40, 680, 30 + y * 40, 10, 10);
			TextOut (640, 4 + y * 40, ValueText);
			LastChar = Chr (249);
			Font ().Size = 13;
			Font ().Style = FontStyleType.fsBold;
			TextOut (220, 560, " Для продолжения нажмите клавишу ENTER ");
			while (!(Ord (LastChar) == 13)) {
			}
			LastChar = Chr (249);
			DrawWindowFrame ();
		}
		/// <summary>
		/// Builds a decimal string from the processor ID. If WMI returns several processors, the
		/// last one's ID is used.
		/// </summary>
		public static string ser_nomer ()
		{
			string result = "";
			ManagementObjectCollection moc = null;
			ManagementObjectSearcher mos;
			string s = "";
			string ss = "";
			Int64 i;
			Int64 si = 0;
			// WMI query via System.Management, so it runs only where Windows Management
			// Instrumentation is available.
			mos = new ManagementObjectSearcher("Select * From Win32_processor");
			moc = mos.Get();
			s = "";
			foreach (ManagementObject mo in moc) {
				s = mo["ProcessorID"].ToString();
			}

			// Adds the square of each character code times its 1-based position. For the string
			// "AB": 65²·1 + 66²·2 = 4225 + 8712 = 12937. An empty ID gives "0".
			for (i = 1; i <= Length(s); i++) si += Sqr(Ord(s[(int)i - 1])) * i;
			Str(si, ref ss);
			result = ss;
			return result;
		}
		/// <summary>
		/// Derives the value mat.key must contain, computed digit by digit from ser_nomer's output.
		/// </summary>
		public static string purgen ()
		{
			string result = "";
			Int64 i, vv = default(Int64), s;
			Int32 code = default(Int32);
			string vvv = "";
			string s1 = "";
			s1 = ser_nomer();
			s = 0;
			for (i = 1; i <= Length(s1); i++) {
				// The input comes from Str of a non-negative sum, so each character parses as a
				// single digit 0..9.
				Val((s1[(int)i - 1]).ToString(), ref vv, ref code);
				// An even digit d at position i gives (d+i)^4·(i+8); an odd one gives (d+i)^3 +
				// (i+8). For example, '2' at i=1 gives 3^4·9 = 729, and '3' at i=1 gives 4^3 + 9 =
				// 73.
				if (vv % 2 == 0) vv = Sqr(Sqr(vv + i)) * (i + 8); else vv = Sqr(vv + i) * (vv + i) + (i + 8);
				// Each term is squared before it is added, so '2' at i=1 contributes 729² =
				// 531441.
				s = s + Sqr(vv);
			}

			Str (s, ref vvv);
			result = vvv;
			return result;
		}
		/// <summary>
		/// Blocks until the first line of mat.key equals purgen(); when they already match, it
		/// returns immediately.
		/// </summary>
		public static void zebra ()
		{
			string ss1 = "";
			string ss2 = "";
			SetFontName("Times New Roman");
			// DataFile must have been prepared by InitializeData before this call.
			Assign (DataFile, "mat.key");
			Reset (DataFile);
			Readln (DataFile, ref ss1);
			Close (DataFile);
			ss2 = purgen();
			// ss2 is computed once, so each pass only checks whether the newly typed line matches
			// it.
			while (ss1 != ss2) {
				CenterWindow();
				DrawWindowFrame();
				SetWindowPos(1, 1);
				SetWindowSize(800, 490);
				Pict3 = new Picture("3");
				Pict3.Draw(50, 20, 300, 240);
				Font().Color = Color.Red;
				Font().Style = FontStyleType.fsBold;
				Font().Size = 30;
				TextOut(375, 20, "Математика");
				TextOut(375, 60, "8-й класс");
				Font().Size = 18;
				TextOut(60, 280, "Введите серийный номер Программы!!!");
				TextOut(60, 310, "Если у вас его нет, вышлите следующий код");
				Font().Size = 25;
				Font().Color = Color.Blue;
				TextOut(260, 340, ser_nomer());
				Font().Size = 18;
				Font().Color = Color.Red;
				TextOut(60, 370, "по адресу:  support@math-course.example");
				TextOut(60, 410, "или телефону: +000(00)0000000");
				TextOut(60, 450, "для его приобретения");
				// Reads the entered key from console input and overwrites mat.key with it, so the
				// next comparison and later runs see the new value.
				Read(ref ss1);
				Readln();
				Assign(DataFile, "mat.key");
				Rewrite(DataFile);
				Writeln(DataFile, ss1);
				Close(DataFile);
				ClearWindow(Color.Green);
				DrawWindowFrame();
				Font().Color = Color.Red;
				Font().Style = FontStyleType.fsBold;
				Font().Size = 30;
				TextOut(160, 220, "ФАЙЛ СОЗДАН");
				Sleep(2000);
				LastChar = Chr(255);
			}

		}
		/// <summary>
		/// Draws the 3 main-menu items. Item i spans y 425+40i to 460+40i, so item 1 covers
		/// 465..500, which matches the first hit box in RunApplication.
		/// </summary>
		public static int menu_per (int mm)
		{
			MainMenuItems items = new MainMenuItems ();
			items.NullBasedArray[0] = " Задания по алгебре ";
			items.NullBasedArray[1] = " Задания по геометрии ";
			items.NullBasedArray[2] = "           Выход из программы             ";
			// Setting max here is what makes KeyDown wrap over this menu's items.
			max = mm;
			SetBrushColor (Color.LightBlue);
			Font ().Size = 15;
			Font ().Style = FontStyleType.fsBold;
			for (Int32 i = 1; i <= max; i++) {
				if (SelectedMenu == i) {
					SetBrushColor (Color.Yellow);
					Font ().Color = Color.Red;
					FillRoundRect (220, 425 + i * 40, 600, 460 + i * 40, 10, 10);
					TextOut (230, 430 + i * 40, items.NullBasedArray[i - 1]);
				} else {
					SetBrushColor (Color.Blue);
					Font ().Color = Color.Yellow;
					FillRoundRect (220, 425 + i * 40, 600, 460 + i * 40, 10, 10);
					TextOut (230, 430 + i * 40, items.NullBasedArray[i - 1]);
				}
			}
			return SelectedMenu;
		}
		/// <summary>
		/// Draws the algebra submenu. Item i spans y 40i-20 to 40i+10 (item 1 covers 20..50), and
		/// the hit boxes in RunApplication use the same vertical ranges.
		/// </summary>
		public static int menugl1 (int mm) 
		{
			AlgebraMenuItems items = new AlgebraMenuItems ();
			items.NullBasedArray[0] = "Квадратный корень и его свойства";
			items.NullBasedArray[1] = "Квадратные уравненния";
			items.NullBasedArray[2] = "Квадратичная функция";
			items.NullBasedArray[3] = "Квадратные неравенства";
			items.NullBasedArray[4] = "Системы и совокупности неравенств";
			items.NullBasedArray[5] = "Свойства различных функций";
			items.NullBasedArray[6] = "Выход";
			max = mm;
			Font().Size = 15;
			Font().Style = FontStyleType.fsBold;
			// mm must not exceed the 7 labels filled above, since item i reads items[i-1].
			for (Int32 i = 1; i <= max; i++) {
				if (SelectedMenu == i) {
					SetBrushColor (Color.Yellow);
					Font ().Color = Color.Red;
					FillRoundRect (200, i * 40 - 20, 650, 30 + i * 40 - 20, 10, 10);
					TextOut (210, 3 + i * 40 - 20, items.NullBasedArray[i - 1]);
				} else {
					SetBrushColor (Color.Blue);
					Font ().Color = Color.Yellow;
					FillRoundRect (200, i * 40 - 20, 650, 30 + i * 40 - 20, 10, 10);
					TextOut (210, 3 + i * 40 - 20, items.NullBasedArray[i - 1]);
				}

			}
			return SelectedMenu;
		}
		/// <summary>
		/// Same layout as menugl1 but with 5 geometry items, so mm must not exceed 5.
		/// </summary>
		public static int menugl2 (int mm) 
		{
			GeometryMenuItems items = new GeometryMenuItems ();
			items.NullBasedArray[0] = "Четырехугольники";
			items.NullBasedArray[1] = "Площади многоугольников";
			items.NullBasedArray[2] = "Подобие треугольников";
			items.NullBasedArray[3] = "Окружность";
			items.NullBasedArray[4] = "Выход";
			max = mm;
			Font().Size = 15;
			Font().Style = FontStyleType.fsBold;
			for (Int32 i = 1; i <= max; i++) {
				if (SelectedMenu == i) {
					SetBrushColor (Color.Yellow);
					Font ().Color = Color.Red;
					FillRoundRect (200, i * 40 - 20, 650, 30 + i * 40 - 20, 10, 10);
					TextOut (210, 3 + i * 40 - 20, items.NullBasedArray[i - 1]);
				} else {
					SetBrushColor (Color.Blue);
					Font ().Color = Color.Yellow;
					FillRoundRect (200, i * 40 - 20, 650, 30 + i * 40 - 20, 10, 10);
					TextOut (210, 3 + i * 40 - 20, items.NullBasedArray[i - 1]);
				}

			}
			return SelectedMenu;
		}
		/// <summary>
		/// Each pass draws the title screen, waits for a main-menu choice, then waits for a submenu
		/// choice. Choosing a submenu's exit item uses continue, which restarts the outer while and
		/// runs the key check again. Any other outcome reaches the final break and the closing
		/// screen.
		/// </summary>
		public static void RunApplication ()
		{
			while (true) {
				SetFontName("Times New Roman");
				// Handlers are attached only after the first check, so key input during that check
				// goes through console reading rather than these handlers.
				zebra();
				MaximizeWindow();
				OnKeyPress = Keypress;
				OnKeyDown = KeyDown;
				OnMouseDown = MouseDown;
				OnMouseMove = MouseMove;
				zebra();
				ClearWindow(Color.Black);
				// Centers the 800x600 layout in the maximized window; the same offsets are stored
				// for mouse hit testing.
				SetCoordinateOrigin((WindowWidth() - 800) / 2, (WindowHeight() - 600) / 2);
				WindowOffsetX = (WindowWidth() - 800) / 2;
				WindowOffsetY = (WindowHeight() - 600) / 2;
				SetBrushHatch(HatchStyle.Cross);
				DrawWindowFrame();
				SetBrushStyle(BrushStyleType.bsHatch);
				SetBrushColor(Color.Azure);
				SetPenColor(Color.Blue);
				SetPenWidth(3);
				Rectangle(115, 22, 700, 190);
				Rectangle(25, 200, 195, 390);
				Rectangle(615, 200, 775, 390);
				Font().Color = Color.Black;
				Font().Style = FontStyleType.fsBold;
				Font().Size = 10;
				TextOut(620, 270, "Авторы: Иванов И.И.");
				TextOut(670, 290, "Петрова М.С.");
				TextOut(40, 270, "Р Е К В И З И Т Ы :");
				Font().Color = Color.Red;
				TextOut(33, 290, "Республика   Беларусь");
				Font().Color = Color.Red;
				Font().Size = 13;
				TextOut(636, 205, "ВЕРСИЯ - 3.9");
				Font().Size = 12;
				Font().Color = Color.Green;
				TextOut(640, 225, "от 05.01.2024");
				Font().Color = Color.Blue;
				TextOut(650, 245, "г. Энск");
				Font().Size = 11;
				TextOut(620, 310, "MTC:");
				Font().Style = FontStyleType.fsNormal;
				Font().Size = 9;
				TextOut(670, 312, "+000(00)0000000");
				Font().Size = 11;
				Font().Style = FontStyleType.fsBold;
				TextOut(620, 330, "E-mail:");
				Font().Style = FontStyleType.fsNormal;
				Font().Size = 9;
				TextOut(685, 331, "support@math-course.example");
				Font().Size = 11;
				Font().Style = FontStyleType.fsBold;
				TextOut(620, 350, "URL:");
				Font().Style = FontStyleType.fsNormal;
				Font().Size = 9;
				TextOut(660, 350, "http://math-course.example");
				Font().Size = 11;
				Font().Style = FontStyleType.fsBold;
				TextOut(30, 310, "MTC:");
				Font().Style = FontStyleType.fsNormal;
				Font().Size = 9;
				TextOut(91, 313, "+000(00)0000000");
				Font().Size = 11;
				Font().Style = FontStyleType.fsBold;
				TextOut(33, 330, "E-mail:");
				Font().Style = FontStyleType.fsNormal;
				Font().Size = 9;
				TextOut(82, 331, "info@math-course.example");
				Font().Size = 11;
				Font().Style = FontStyleType.fsBold;
				TextOut(33, 350, "URL:");
				Font().Style = FontStyleType.fsNormal;
				Font().Size = 9;
				TextOut(71, 351, "http://www.math-course.example");
				Font().Color = Color.Black;
				Font().Size = 11;
				Font().Style = FontStyleType.fsBoldItalic;
				Pict3 = new Picture("3");
				PictKubik = new Picture("kubik");
				Pict3.Draw(205, 200);
				PictKubik.Draw(30, 210, 160, 60);
				Font().Name = "Tahoma";
				Font().Color = Color.Red;
				Font().Style = FontStyleType.fsBoldItalic;
				Font().Size = 30;
				TextOut(155, 25, "Компьютерный тренинг");
				TextOut(245, 70, "по математике");
				Font().Color = Color.Green;
				Font().Style = FontStyleType.fsBoldUnderline;
				Font().Size = 36;
				TextOut(125, 120, "Математика 8-й класс");
				Font().Color = Color.Blue;
				Font().Style = FontStyleType.fsBold;
				Font().Size = 20;
				// Each entry into a menu starts with item 1 highlighted.
				SelectedMenu = 1;
				SetBrushStyle(BrushStyleType.bsSolid);
				MainMenuChoice = menu_per (3);
				// Sleep(100) limits the polling rate. The menu is redrawn only after an arrow key
				// or when hovering changes the highlight, and a hover also arms ClickState so a
				// click can confirm.
				while (!(Ord(LastChar) == 13)) {
					Sleep(100);
					// Atomic read-and-reset, since KeyDown writes key_old from the event side.
					int key = Interlocked.Exchange (ref key_old, 20);
					if ((key == 40) || (key == 38)) MainMenuChoice = menu_per (3);
					// Hit boxes are 220..600 wide; the SelectedMenu check avoids redrawing while
					// the pointer stays on the same item.
					if ((MouseX > 220 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 465 + WindowOffsetY) && (MouseY < 500 + WindowOffsetY) && (SelectedMenu != 1)) {
						SelectedMenu = 1;
						ClickState = 5;
						MainMenuChoice = menu_per (3);
					}
					if ((MouseX > 220 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 505 + WindowOffsetY) && (MouseY < 540 + WindowOffsetY) && (SelectedMenu != 2)) {
						SelectedMenu = 2;
						ClickState = 5;
						MainMenuChoice = menu_per (3);
					}
					if ((MouseX > 220 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 545 + WindowOffsetY) && (MouseY < 585 + WindowOffsetY) && (SelectedMenu != 3)) {
						SelectedMenu = 3;
						ClickState = 5;
						MainMenuChoice = menu_per (3);
					}
				}

				// Any value other than 2 or 3 falls into the algebra branch.
				switch (MainMenuChoice) {
					case 1:
					default:
						LastChar = Chr(249);
						DrawWindowFrame();
						SetBrushStyle(BrushStyleType.bsSolid);
						SelectedMenu = 1;
						MenuChoice = menugl1 (7);
						while (!(Ord(LastChar) == 13)) {
							Sleep(100);
							int key = Interlocked.Exchange (ref key_old, 20);
							if ((key == 40) || (key == 38)) MenuChoice = menugl1 (7);
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 20 + WindowOffsetY) && (MouseY < 50 + WindowOffsetY) && (SelectedMenu != 1)) {
								SelectedMenu = 1;
								ClickState = 5;
								MenuChoice = menugl1 (7);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 60 + WindowOffsetY) && (MouseY < 90 + WindowOffsetY) && (SelectedMenu != 2)) {
								SelectedMenu = 2;
								ClickState = 5;
								MenuChoice = menugl1 (7);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 100 + WindowOffsetY) && (MouseY < 130 + WindowOffsetY) && (SelectedMenu != 3)) {
								SelectedMenu = 3;
								ClickState = 5;
								MenuChoice = menugl1 (7);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 140 + WindowOffsetY) && (MouseY < 170 + WindowOffsetY) && (SelectedMenu != 4)) {
								SelectedMenu = 4;
								ClickState = 5;
								MenuChoice = menugl1 (7);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 180 + WindowOffsetY) && (MouseY < 210 + WindowOffsetY) && (SelectedMenu != 5)) {
								SelectedMenu = 5;
								ClickState = 5;
								MenuChoice = menugl1 (7);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 220 + WindowOffsetY) && (MouseY < 250 + WindowOffsetY) && (SelectedMenu != 6)) {
								SelectedMenu = 6;
								ClickState = 5;
								MenuChoice = menugl1 (7);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 260 + WindowOffsetY) && (MouseY < 290 + WindowOffsetY) && (SelectedMenu != 7)) {
								SelectedMenu = 7;
								ClickState = 5;
								MenuChoice = menugl1 (7);
							}
						}
						// Items 1..6 start a topic program, and Halt then ends this process. Item
						// 7 clears LastChar and restarts the outer loop.
						switch (MenuChoice) {
							case 1:
								Exec("kv_koren.exe");
								break;
							case 2:
								Exec("kv_ur.exe");
								break;

							case 3:
								Exec("kv_fun.exe");
								break;

							case 4:
								Exec("kv_ner.exe");
								break;

							case 5:
								Exec("sist_ner.exe");
								break;

							case 6:
								Exec("sv_fun.exe");
								break;

							case 7:
								LastChar = Chr(249);
								// Inside a switch, continue targets the enclosing while, so the
								// whole title sequence runs again.
								continue;
						}

						// Reached after any algebra topic was started.
						Halt();
						break;
					case 2:
						LastChar = Chr(249);
						DrawWindowFrame();
						SetBrushStyle(BrushStyleType.bsSolid);
						SelectedMenu = 1;
						MenuChoice = menugl2 (5);
						while (!(Ord(LastChar) == 13)) {
							Sleep(100);
							int key = Interlocked.Exchange (ref key_old, 20);
							if ((key == 40) || (key == 38)) MenuChoice = menugl2 (5);
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 20 + WindowOffsetY) && (MouseY < 50 + WindowOffsetY) && (SelectedMenu != 1)) {
								SelectedMenu = 1;
								ClickState = 5;
								MenuChoice = menugl2 (5);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 60 + WindowOffsetY) && (MouseY < 90 + WindowOffsetY) && (SelectedMenu != 2)) {
								SelectedMenu = 2;
								ClickState = 5;
								MenuChoice = menugl2 (5);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 100 + WindowOffsetY) && (MouseY < 130 + WindowOffsetY) && (SelectedMenu != 3)) {
								SelectedMenu = 3;
								ClickState = 5;
								MenuChoice = menugl2 (5);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 140 + WindowOffsetY) && (MouseY < 170 + WindowOffsetY) && (SelectedMenu != 4)) {
								SelectedMenu = 4;
								ClickState = 5;
								MenuChoice = menugl2 (5);
							}
							if ((MouseX > 200 + WindowOffsetX) && (MouseX < 600 + WindowOffsetX) && (MouseY > 180 + WindowOffsetY) && (MouseY < 210 + WindowOffsetY) && (SelectedMenu != 5)) {
								SelectedMenu = 5;
								ClickState = 5;
								MenuChoice = menugl2 (5);
							}
						}

						switch (MenuChoice) {
							case 1:
								Exec("chet_ug.exe");
								break;
							case 2:
								Exec("pl_fig.exe");
								break;

							case 3:
								Exec("pod_tr.exe");
								break;

							case 4:
								Exec("okrujnost.exe");
								break;

							case 5:
								LastChar = Chr(249);
								continue;
						}

						// Geometry topics do not halt here; control falls through to the closing
						// screen.
						break;
					case 3:
						break;
				}

				// Leaves the loop after one pass unless a continue above restarted it.
				break;
			}

			// Shows the closing text briefly, then closes the window and ends the process.
			DrawWindowFrame();
			Font().Color = Color.Red;
			Font().Style = FontStyleType.fsBold;
			Font().Size = 70;
			TextOut(200, 220, "К О Н Е Ц");
			Sleep(200);
			CloseWindow();
			Halt();
		}
		/// <summary>
		/// The IsInitialized guard makes repeated calls do nothing.
		/// </summary>
		public static void InitializeRuntime ()
		{
			if (!IsInitialized) {
				IsInitialized = true;
				PABCSystem.PABCSystem.IsConsoleApplication = false;
				PABCSystem.PABCSystem.__CONFIG__.Add("locale", "ru");
				PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", "ru-RU");
				// Calls eb, ef, eg, eh and ei in this fixed order, after console mode is switched
				// off and the locale entries are added.
				PABCSystem_implementation______.PABCSystem_implementation______.eb();
				PABCExtensions_implementation______.PABCExtensions_implementation______.ef();
				__RedirectIOMode_implementation______.__RedirectIOMode_implementation______.eg();
				GraphABCHelper_implementation______.GraphABCHelper_implementation______.eh();
				GraphABC_implementation______.GraphABC_implementation______.ei();
			}
		}
		/// <summary>
		/// Lists are created only when null, so repeated calls keep existing contents; DataFile is
		/// reinitialized on every call.
		/// </summary>
		public static void InitializeData ()
		{
			ValueText = "";
			TextFileInit (ref DataFile);
			if (tema == null) tema = new TextList();
			if (prim1 == null) prim1 = new TextList();
			if (otm == null) otm = new NumberList();
		}
	}
}
