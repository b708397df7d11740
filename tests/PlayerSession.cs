using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the Player as its own process with typed commands, as a player does, and reads what it
/// prints. Each session keeps its saved data in a folder of its own, across its starts.
/// </summary>
public sealed class PlayerSession
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    [ModuleInitializer]
    internal static void KeepTestDataApart() =>
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));

    /// <summary>Plays one start of the game; "sleep S" is a real pause between typed lines.</summary>
    public string Play(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", "\"" + typeof(Host).Assembly.Location + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            StandardOutputEncoding = Encoding.UTF8, StandardErrorEncoding = Encoding.UTF8,
        };
        start.Environment["PERSISTENT_DATA_PATH"] = DataDir;
        using var process = Process.Start(start);
        var output = new StringBuilder();
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
        process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        using (var input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false)) { AutoFlush = true })
            foreach (var command in commands)
            {
                if (command.StartsWith("sleep ")) Thread.Sleep((int)(double.Parse(command.Substring(6), CultureInfo.InvariantCulture) * 1000));
                else input.WriteLine(command);
            }
        Assert.True(process.WaitForExit(120000), "the game did not quit");
        process.WaitForExit();
        var text = output.ToString();
        Assert.DoesNotContain("[exception]", text);
        return text;
    }

    /// <summary>The save file of this session, written as a start would find it.</summary>
    public void Save(string gameDataJson)
    {
        Directory.CreateDirectory(DataDir);
        File.WriteAllText(Path.Combine(DataDir, "PlayerPrefs.json"),
            "{\"String\":{\"GameDataJson\":" + System.Text.Json.JsonSerializer.Serialize(gameDataJson) + "}}");
    }

    /// <summary>Every screen that show printed, in order.</summary>
    public static List<string> Screens(string output) => output.Split("--- screen\n").Skip(1)
        .Select(s => string.Join("\n", s.Split('\n').TakeWhile(l => l.StartsWith("==") || l.StartsWith("  ")))).ToList();

    public static string Label(string screen, string name) =>
        Regex.Match(screen, "^  " + name + ": (.*)$", RegexOptions.Multiline).Groups[1].Value;

    public static List<string> Words(string screen) =>
        Regex.Matches(screen, @"^  \[btnClick\] (\S)( \(提示\))?$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToList();

    public static List<(float z, string phrase, string state)> Obstacles(string screen) =>
        Regex.Matches(screen, @"obstacle z=([\d.]+): (\S+) \((\w+)\)").Select(m =>
            (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), m.Groups[2].Value, m.Groups[3].Value)).ToList();

    public static (float z, string state, float speed, int gold, string look) Runner(string screen)
    {
        var m = Regex.Match(screen, @"runner z=([\d.-]+) (\w+) speed ([\d.]+) gold (\d+) look (\S*)");
        return (float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), m.Groups[2].Value,
            float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture), int.Parse(m.Groups[4].Value), m.Groups[5].Value);
    }

    /// <summary>The character a shown phrase misses, as a player who knows the phrase finds it.</summary>
    public static string Answer(string shown)
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "Assets"))) dir = dir.Parent;
        var phrases = File.ReadAllLines(Path.Combine(dir.FullName, "Assets/ResourcesTemp/Pack/ExcelData/Thesaurus_Item.bytes"))
            .Select(l => l.Split('\t')[1]);
        var phrase = phrases.Single(p => p.Length == shown.Length && p.Zip(shown).All(x => x.Second == '#' || x.First == x.Second));
        return phrase[shown.IndexOf('#')].ToString();
    }

    /// <summary>Level 1 won by a player filling each phrase in time.</summary>
    public static readonly string[] WinLevel1 =
        { "click btnStartGame", "wait 1", "click 心", "wait 1", "click 足", "wait 1.5", "click 补", "wait 4" };
}
