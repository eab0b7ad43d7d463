// Stand-ins for the start-up calls of PascalABC.NET's units, one class each, as the compiled
// program names them; InitializeRuntime makes them in this order.
namespace PABCSystem_implementation______
{
	public static class PABCSystem_implementation______
	{
		// PABCSystem needs no start-up here: its state is set where it is declared.
		public static void eb ()
		{
		}
	}
}
namespace PABCExtensions_implementation______
{
	public static class PABCExtensions_implementation______
	{
		// PABCExtensions needs no start-up: the program calls none of it.
		public static void ef ()
		{
		}
	}
}
namespace __RedirectIOMode_implementation______
{
	public static class __RedirectIOMode_implementation______
	{
		// __RedirectIOMode needs no start-up: GraphABC's start-up takes over the input.
		public static void eg ()
		{
		}
	}
}
namespace GraphABCHelper_implementation______
{
	public static class GraphABCHelper_implementation______
	{
		// GraphABCHelper needs no start-up: GraphABC's start-up does it all.
		public static void eh ()
		{
		}
	}
}
namespace GraphABC_implementation______
{
	public static class GraphABC_implementation______
	{
		// Opens the graphics window and points Console.In at its input line.
		public static void ei ()
		{
			GraphABC.GraphABC.Open ();
		}
	}
}
