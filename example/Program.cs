using System;

/// <summary>Starts the game in scene 0, then reads one command a line until the input ends.</summary>
public static class Program
{
	public static void Main()
	{
		Host.Start();
		Console.WriteLine("commands: " + Host.Commands);
		Console.Write(Host.Describe());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("$ " + line);
			Console.Write(Host.Run(line));
		}
	}
}
