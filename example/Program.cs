using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Starts the game in the main menu and reads one command a line from standard input. The optional
/// arguments set the platform and the store, e.g. `Android SamsungApps`.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0) Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
        if (args.Length > 1) StandardPurchasingModule.Instance().appStore = Enum.Parse<AppStore>(args[1]);
        Host.start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Host.execute(line);
        }
    }
}
