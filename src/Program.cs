/*
 * Holds the entry point, which starts the runtime, sets up the data and runs the application in
 * that order. It also holds the shared static lists and menu-item holders, each a fixed-size array
 * whose entries start as null, or 0.0 for numbers.
 */
using System;

namespace MathCourse
{
	/// <summary>
	/// Marks the class that was compiled from the course's program.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class)]
	public class BuildInfoAttribute : Attribute
	{
	}
	public partial class CourseMain
	{
		public static TextList tema;
		public static TextList prim1;
		public static NumberList otm;

		public static void Main ()
		{
			InitializeRuntime ();
			InitializeData ();
			RunApplication ();
		}
	}
	public class MainMenuItems
	{
		public string[] NullBasedArray = new string[3];
	}
	public class AlgebraMenuItems
	{
		public string[] NullBasedArray = new string[7];
	}
	public class GeometryMenuItems
	{
		public string[] NullBasedArray = new string[5];
	}
	public class TextList
	{
		public string[] NullBasedArray = new string[100];
	}
	public class NumberList
	{
		/// <summary>
		/// One slot longer than TextList: the tests store marks at indexes 1 to 14, while TextList
		/// entries start at 0.
		/// </summary>
		public double[] NullBasedArray = new double[101];
	}
}
