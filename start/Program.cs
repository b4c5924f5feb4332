// The start program: what the Unity player does for this game. It sets the Resources folder and the
// PlayerPrefs file, builds the boot scene, then reads typed commands from standard input (README.md).
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = Environment.GetEnvironmentVariable("PREFS_FILE");
        string resources = Environment.GetEnvironmentVariable("RESOURCES_DIR");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--resources") resources = args[i + 1];
        }
        var host = new GameHost(resources ?? Path.Combine(AppContext.BaseDirectory, "Resources"),
                                prefs ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
        host.Boot();
        Console.WriteLine(host.Show());
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(host.Command(line));
        }
        if (!host.Quit)
            host.Command("quit");
        return 0;
    }
}
