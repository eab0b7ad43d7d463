// Stand-in for PascalABC.NET's GraphABC unit: the members that the course's program calls, and
// GetPixel for the tests. Open starts the window on its own thread; all drawing goes at once to an
// off-screen picture the size of the screen, which the window shows. While the program reads from
// Console.In, the window shows an input line, and Enter hands its text over.
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace GraphABC
{
	/// <summary>
	/// Only two styles here; PascalABC.NET's BrushStyleType also has bsClear and bsGradient, which
	/// this stub lacks.
	/// </summary>
	public enum BrushStyleType { bsSolid, bsHatch }
	// The values are those of System.Drawing.FontStyle.
	public enum FontStyleType { fsNormal = 0, fsBold = 1, fsBoldItalic = 3, fsBoldUnderline = 5 }

	public class Picture
	{
		Image image;

		public Picture (string fileName)
		{
			image = Image.FromFile (fileName);
		}
		public void Draw (int x, int y)
		{
			Draw (x, y, image.Width, image.Height);
		}
		public void Draw (int x, int y, int w, int h)
		{
			GraphABC.Paint (g => g.DrawImage (image, x, y, w, h));
		}
	}
	public static class GraphABC
	{
		public class FontInfo
		{
			public Color Color = Color.Black;
			public int Size = 10;
			public FontStyleType Style;
			public string Name = "Arial";
		}
		public static Action<char> OnKeyPress;
		public static Action<int> OnKeyDown;
		public static Action<int, int, int> OnMouseDown;
		public static Action<int, int, int> OnMouseMove;
		static Window window;
		static Bitmap picture;
		static Graphics graphics;
		static FontInfo font = new FontInfo ();
		static Color penColor = Color.Black, brushColor = Color.White;
		static int penWidth = 1, penX, penY;
		static BrushStyleType brushStyle;
		static HatchStyle brushHatch;
		static BlockingCollection<string> typedLines = new BlockingCollection<string> ();

		class Window : Form
		{
			public TextBox InputLine = new TextBox { Dock = DockStyle.Bottom, Visible = false };

			public Window ()
			{
				DoubleBuffered = true;
				Controls.Add (InputLine);
				InputLine.KeyDown += (s, e) => {
					if (e.KeyCode != Keys.Enter) return;
					e.SuppressKeyPress = true;
					InputLine.Visible = false;
					Focus ();
					typedLines.Add (InputLine.Text);
					InputLine.Text = "";
				};
			}
			protected override void OnPaint (PaintEventArgs e)
			{
				lock (picture) e.Graphics.DrawImageUnscaled (picture, 0, 0);
			}
			protected override void OnKeyDown (KeyEventArgs e)
			{
				if (GraphABC.OnKeyDown != null) GraphABC.OnKeyDown (e.KeyValue);
			}
			protected override void OnKeyPress (KeyPressEventArgs e)
			{
				if (GraphABC.OnKeyPress != null) GraphABC.OnKeyPress (e.KeyChar);
			}
			protected override void OnMouseDown (MouseEventArgs e)
			{
				if (GraphABC.OnMouseDown != null) GraphABC.OnMouseDown (e.X, e.Y, Button (e));
			}
			protected override void OnMouseMove (MouseEventArgs e)
			{
				if (GraphABC.OnMouseMove != null) GraphABC.OnMouseMove (e.X, e.Y, Button (e));
			}
			static int Button (MouseEventArgs e)
			{
				return e.Button == MouseButtons.Left ? 1 : e.Button == MouseButtons.Right ? 2 : 0;
			}
		}
		// Console.In while the window is open: each line is typed into the window's input line.
		class InputReader : TextReader
		{
			public override string ReadLine ()
			{
				OnWindow (() => {
					window.InputLine.Visible = true;
					window.InputLine.Focus ();
				});
				return typedLines.Take ();
			}
		}
		/// <summary>
		/// The unit's start: opens the window on its own thread and returns once it is shown. The
		/// program ends when the window is closed.
		/// </summary>
		public static void Open ()
		{
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			picture = new Bitmap (screen.Width, screen.Height);
			graphics = Graphics.FromImage (picture);
			graphics.Clear (Color.White);
			ManualResetEvent shown = new ManualResetEvent (false);
			Thread thread = new Thread (() => {
				window = new Window ();
				window.Shown += (s, e) => shown.Set ();
				Application.Run (window);
				Environment.Exit (0);
			});
			thread.IsBackground = true;
			thread.SetApartmentState (ApartmentState.STA);
			thread.Start ();
			shown.WaitOne ();
			Console.SetIn (new InputReader ());
		}
		static void OnWindow (Action action)
		{
			window.Invoke (action);
		}
		internal static void Paint (Action<Graphics> draw)
		{
			lock (picture) draw (graphics);
			window.BeginInvoke ((Action)window.Invalidate);
		}
		static Brush MakeBrush ()
		{
			if (brushStyle == BrushStyleType.bsHatch) return new HatchBrush (brushHatch, brushColor, Color.White);
			return new SolidBrush (brushColor);
		}
		public static FontInfo Font ()
		{
			return font;
		}
		public static void SetFontName (string name)
		{
			font.Name = name;
		}
		public static void SetPenColor (Color c)
		{
			penColor = c;
		}
		public static void SetPenWidth (int w)
		{
			penWidth = w;
		}
		public static void SetBrushColor (Color c)
		{
			brushColor = c;
		}
		public static void SetBrushStyle (BrushStyleType style)
		{
			brushStyle = style;
		}
		public static void SetBrushHatch (HatchStyle hatch)
		{
			brushHatch = hatch;
		}
		public static void MoveTo (int x, int y)
		{
			penX = x;
			penY = y;
		}
		public static void SetCoordinateOrigin (int x, int y)
		{
			Paint (g => {
				g.ResetTransform ();
				g.TranslateTransform (x, y);
			});
		}
		public static void Rectangle (int x1, int y1, int x2, int y2)
		{
			Paint (g => {
				using (Brush b = MakeBrush ()) g.FillRectangle (b, x1, y1, x2 - x1, y2 - y1);
				using (Pen p = new Pen (penColor, penWidth)) g.DrawRectangle (p, x1, y1, x2 - x1, y2 - y1);
			});
		}
		public static void FillRoundRect (int x1, int y1, int x2, int y2, int w, int h)
		{
			Paint (g => {
				using (GraphicsPath path = new GraphicsPath ())
				using (Brush b = MakeBrush ()) {
					path.AddArc (x1, y1, w, h, 180, 90);
					path.AddArc (x2 - w, y1, w, h, 270, 90);
					path.AddArc (x2 - w, y2 - h, w, h, 0, 90);
					path.AddArc (x1, y2 - h, w, h, 90, 90);
					path.CloseFigure ();
					g.FillPath (b, path);
				}
			});
		}
		public static void TextOut (int x, int y, string s)
		{
			Paint (g => {
				using (Font f = new Font (font.Name, font.Size, (FontStyle)font.Style, GraphicsUnit.Point))
				using (Brush b = MakeBrush ())
				using (Brush ink = new SolidBrush (font.Color)) {
					SizeF size = g.MeasureString (s, f);
					g.FillRectangle (b, x, y, size.Width, size.Height);
					g.DrawString (s, f, ink, x, y);
				}
			});
		}
		public static void ClearWindow (Color c)
		{
			Paint (g => g.Clear (c));
		}
		public static Color GetPixel (int x, int y)
		{
			lock (picture) return picture.GetPixel (x, y);
		}
		public static void SetWindowTitle (string title)
		{
			OnWindow (() => window.Text = title);
		}
		public static void CenterWindow ()
		{
			OnWindow (() => {
				Rectangle area = Screen.PrimaryScreen.WorkingArea;
				window.Location = new Point (area.X + (area.Width - window.Width) / 2, area.Y + (area.Height - window.Height) / 2);
			});
		}
		public static void SetWindowPos (int x, int y)
		{
			OnWindow (() => window.Location = new Point (x, y));
		}
		public static void SetWindowSize (int w, int h)
		{
			OnWindow (() => window.ClientSize = new Size (w, h));
		}
		public static void SetWindowIsFixedSize (bool isFixed)
		{
			OnWindow (() => window.FormBorderStyle = isFixed ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable);
		}
		public static void MaximizeWindow ()
		{
			OnWindow (() => window.WindowState = FormWindowState.Maximized);
		}
		public static void CloseWindow ()
		{
			OnWindow (window.Close);
		}
		public static int WindowWidth ()
		{
			return (int)window.Invoke ((Func<int>)(() => window.ClientSize.Width));
		}
		public static int WindowHeight ()
		{
			return (int)window.Invoke ((Func<int>)(() => window.ClientSize.Height));
		}
	}
}
