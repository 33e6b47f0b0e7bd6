/*
 * Runs the example's scenes through the host's command lines and finds objects by name in the
 * engine's object list.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as the host does, from fresh prefs and full time.
/// </summary>
public static class Play
{
    public static void scene(string name)
    {
        // Prefs are cleared only here, so tests set prefs after loading the main menu and then
        // change scenes by command to keep them.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Host.start();
        // The main menu needs no scene command after start.
        if (name != PrefsConstants.MAIN_MENU_SCENE_NAME) Host.execute("scene " + name);
    }

    public static void input(params string[] lines)
    {
        foreach (string line in lines) Host.execute(line);
    }

    /// <summary>What the action prints.</summary>
    public static string said(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Output is restored even when the action throws, as on a failed assertion.
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject find(string name)
    {
        return Engine.objects.Find(g => g.name == name);
    }

    public static T get<T>(string name)
    {
        return find(name).GetComponent<T>();
    }
}
