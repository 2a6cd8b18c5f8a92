// The program's start: the host example. Usage: dotnet run --project example -- <data folder>
// Reads one command a line from standard input and prints each result.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = args.Length > 0 ? args[0] : "data";
		Host.Start(data);
		Console.WriteLine("started; data in " + System.IO.Path.GetFullPath(data) + "; scene " + UnityEngine.Application.loadedLevelName);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit") break;
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
			Console.WriteLine("> " + line.Trim());
			Console.WriteLine(Host.Execute(line));
		}
		return 0;
	}
}
