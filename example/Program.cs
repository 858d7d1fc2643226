// The host's part: builds the scene, runs frames and reads typed commands from standard input
// (wait S, click NAME, drag DX DY, look) until its end. Arguments: --debug, --prefs FILE.
using System;

public static class Program
{
	public static void Main(string[] args)
	{
		bool debug = false;
		string prefs = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--debug")
				debug = true;
			else if (args[i] == "--prefs" && i + 1 < args.Length)
				prefs = args[++i];
		}
		Host.Build(debug, prefs);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = Host.Command(line);
			if (output != null)
				Console.WriteLine(output);
		}
	}
}
