/*
 * Reads option pairs, builds the host and prints its startup text, then feeds it lines from a file
 * or the console until input ends or the host quits. Blank lines and lines starting with # are
 * skipped; each other line is echoed after "> " and followed by its output.
 */
using System;
using System.IO;

// dotnet run --project host -- [--prefs FILE] [--input FILE] [--server HOST:PORT]
public static class Program {

	public static int Main(string[] args) {
		string prefs = "player.prefs", input = null, server = null;
		// Options come in pairs; an unknown option or one without a value exits with code 2.
		for (int i = 0; i < args.Length; i += 2) {
			string value = i + 1 < args.Length ? args[i + 1] : null;
			if (value != null && args[i] == "--prefs") prefs = value;
			else if (value != null && args[i] == "--input") input = value;
			else if (value != null && args[i] == "--server") server = value;
			else { Console.Error.WriteLine("usage: host [--prefs FILE] [--input FILE] [--server HOST:PORT]"); return 2; }
		}
		GameHost host = new GameHost(Path.GetFullPath(prefs), server);
		Console.Write(host.Startup);
		TextReader reader = input == null ? Console.In : new StreamReader(input);
		string line;
		while (!host.Quit && (line = reader.ReadLine()) != null) {
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Console.Write(host.Run(line));
		}
		return 0;
	}
}
