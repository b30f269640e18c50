using System;

static class Program
{
	static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "plugin")
		{
			PluginExample.Run();
			return 0;
		}
		Console.Error.WriteLine("usage: plugin");
		return 2;
	}
}
