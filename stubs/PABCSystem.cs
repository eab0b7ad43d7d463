// Stand-in for PascalABC.NET's PABCSystem unit: the members that the course's program calls.
// Numbers, text files, reading a line from Console.In, Sleep, Exec and Halt.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;

namespace PABCSystem
{
	public class Text
	{
		public string Name;
		public StreamReader Reader;
		public StreamWriter Writer;
	}
	public static class PABCSystem
	{
		public static bool IsConsoleApplication;
		public static Dictionary<string, object> __CONFIG__ = new Dictionary<string, object> ();
		// The rest of the input line that Read has not taken yet; null when no line is pending.
		static string pendingLine;

		public static char Chr (int code)
		{
			return (char)code;
		}
		public static int Ord (char c)
		{
			return c;
		}
		public static int Length (string s)
		{
			return s.Length;
		}
		public static long Sqr (long x)
		{
			return x * x;
		}
		public static long Round (double x)
		{
			return (long)Math.Round (x, MidpointRounding.AwayFromZero);
		}
		public static void Str (long x, ref string s)
		{
			s = x.ToString (CultureInfo.InvariantCulture);
		}
		public static void Str (double x, ref string s)
		{
			s = x.ToString (CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Reads a whole number with an optional sign. code is 0 when all of s is read, else the
		/// 1-based position of the first character that is not part of the number; v then stays.
		/// </summary>
		public static void Val (string s, ref long v, ref int code)
		{
			code = 0;
			for (int k = 0; k < s.Length && code == 0; k++)
				if (!(s [k] >= '0' && s [k] <= '9' || k == 0 && s.Length > 1 && (s [k] == '-' || s [k] == '+'))) code = k + 1;
			if (s.Length == 0) code = 1;
			if (code == 0) v = long.Parse (s, CultureInfo.InvariantCulture);
		}
		public static void TextFileInit (ref Text f)
		{
			f = new Text ();
		}
		public static void Assign (Text f, string name)
		{
			f.Name = name;
		}
		public static void Reset (Text f)
		{
			f.Reader = new StreamReader (f.Name);
		}
		public static void Rewrite (Text f)
		{
			f.Writer = new StreamWriter (f.Name);
		}
		public static void Readln (Text f, ref string s)
		{
			s = f.Reader.ReadLine () ?? "";
		}
		public static void Writeln (Text f, string s)
		{
			f.Writer.WriteLine (s);
		}
		public static void Close (Text f)
		{
			if (f.Reader != null) f.Reader.Dispose ();
			if (f.Writer != null) f.Writer.Dispose ();
			f.Reader = null;
			f.Writer = null;
		}
		/// <summary>
		/// Takes the rest of the current input line, reading a new line from Console.In when none
		/// is pending. The line stays pending, now empty, until Readln ends it.
		/// </summary>
		public static void Read (ref string s)
		{
			if (pendingLine == null) pendingLine = Console.In.ReadLine () ?? "";
			s = pendingLine;
			pendingLine = "";
		}
		public static void Readln ()
		{
			if (pendingLine == null) Console.In.ReadLine ();
			pendingLine = null;
		}
		public static void Sleep (int ms)
		{
			Thread.Sleep (ms);
		}
		public static void Exec (string fileName)
		{
			Process.Start (fileName);
		}
		public static void Halt ()
		{
			Environment.Exit (0);
		}
	}
}
