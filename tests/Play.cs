/*
 * Gives each test a fresh game: construction ends every object, kept ones too, resets saved
 * preferences and time scale, and captures the console, so Open and Run return the lines printed
 * since the last Take.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test opens a scene of the example afresh, plays typed lines as a player would and reads
// the lines that the game printed.
public abstract class Play
{
    protected const string RateUs = "url: https://play.google.com/store/apps/details?id=com.ExampleStudio.BottleRangenBugs";
    StringWriter output = new StringWriter();

    protected Play()
    {
        // Quit, not Load, so objects kept by DontDestroyOnLoad do not carry into the next test.
        Host.Quit();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetOut(output);
    }

    protected string[] Open(string scene)
    {
        Program.Start(scene);
        return Take();
    }

    protected string[] Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
        return Take();
    }

    protected string[] Take()
    {
        string[] lines = output.ToString().Split(Environment.NewLine);
        // Emptied so the next Take holds only newer lines; output that ends in a newline leaves an
        // empty last element.
        output.GetStringBuilder().Clear();
        return lines;
    }

    protected static int Count(string[] lines, string line)
    {
        return lines.Count(l => l == line);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
