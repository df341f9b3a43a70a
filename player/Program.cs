using System;
using System.IO;

namespace Player
{
	/// <summary>Starts the game as Unity would and reads typed commands until the end or quit.</summary>
	static class Program
	{
		static void Main (string[] args)
		{
			Host.start (Path.Combine (AppContext.BaseDirectory, "data"));
			TextReader input = args.Length > 0 ? new StreamReader (args [0]) : Console.In;
			string line;
			while ((line = input.ReadLine ()) != null)
				if (!Host.run (line))
					break;
		}
	}
}
