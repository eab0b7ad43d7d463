// Stand-in for the course's topic modules (kv_koren.exe ... okrujnost.exe), separate programs of
// the course that are not rebuilt here. The build copies it to each of their names beside
// MathCourse.exe; it prints "<its file name> started" and ends.
using System;
using System.IO;
using System.Reflection;

static class Module
{
	static void Main ()
	{
		Console.WriteLine (Path.GetFileName (Assembly.GetEntryAssembly ().Location) + " started");
	}
}
