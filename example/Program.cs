using System;

/// <summary>
/// The start: loads the intro scene and runs typed commands from standard input, one a line.
/// </summary>
public static class Program {
	public static void Main (){
		Console.WriteLine ("commands: <object> <method> [arg] | frame [n] | show <object> | quit");
		host.load ("intro");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				if (!host.run (line)) break;
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}
}
