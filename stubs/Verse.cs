// A plain stand-in for the game, which can't run here: what the mod calls, and what the host's
// side (example/, tests/) needs to drive it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Verse;

public class StaticConstructorOnStartupAttribute : Attribute { }

public static class Log
{
    /// <summary>
    /// Prints to the console; the game writes to its log window instead.
    /// </summary>
    public static void Message(string text) => Console.WriteLine(text);
}

public class ModContentPack { }

public abstract class ModSettings
{
    public virtual void ExposeData() { }
}

public static class Scribe_Values
{
    internal static Dictionary<string, string> values;
    internal static bool saving;

    /// <summary>
    /// Always writes when saving; the game skips a value equal to its default.
    /// </summary>
    public static void Look(ref bool value, string label, bool defaultValue)
    {
        if (saving)
            values[label] = value.ToString();
        else
            value = values.TryGetValue(label, out var text) ? bool.Parse(text) : defaultValue;
    }
}

public abstract class Mod
{
    // The folder of the settings files: one a mod, a line "label=value" a value.
    public static string SettingsFolder = "Config";
    ModSettings modSettings;

    public Mod(ModContentPack content) { }

    string SettingsFile => Path.Combine(SettingsFolder, GetType().Name + ".txt");

    /// <summary>
    /// Reloads the file on each call; the game keeps the first settings it loads.
    /// </summary>
    public T GetSettings<T>() where T : ModSettings, new()
    {
        Scribe_Values.values = File.Exists(SettingsFile) ? File.ReadLines(SettingsFile).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new();
        Scribe_Values.saving = false;
        modSettings = new T();
        modSettings.ExposeData();
        return (T)modSettings;
    }

    public void WriteSettings()
    {
        Scribe_Values.values = new();
        Scribe_Values.saving = true;
        modSettings.ExposeData();
        Directory.CreateDirectory(SettingsFolder);
        File.WriteAllLines(SettingsFile, Scribe_Values.values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public virtual void DoSettingsWindowContents(Rect inRect) { }

    public virtual string SettingsCategory() => "";
}

public class Listing_Standard
{
    // Set by the host's side: the index of the checkbox that the player clicks, from the next drawn.
    public static int Click = -1;

    public void Begin(Rect rect) { }

    public void CheckboxLabeled(string label, ref bool checkOn, string tooltipText)
    {
        if (Click-- == 0)
            checkOn = !checkOn;
        Console.WriteLine($"[{(checkOn ? "X" : " ")}] {label}\n    {tooltipText}");
    }

    public void End() { }
}

public class Def
{
    public string defName;
}

public class HediffDef : Def { }

public class PawnCapacityDef : Def { }

public static class DefDatabase<T> where T : Def
{
    static readonly Dictionary<string, T> defs = new();

    public static void Add(T def) => defs[def.defName] = def;

    public static T GetNamedSilentFail(string defName) => defs.GetValueOrDefault(defName);
}

public static class ModsConfig
{
    public static bool IdeologyActive;
}

public class Pawn
{
    public bool wearsApparelOfTheDead;
    public Pawn_HealthTracker health = new();
    public RimWorld.Ideo Ideo = new();
}

public class Pawn_HealthTracker
{
    public PawnCapacitiesHandler capacities = new();
    public HediffSet hediffSet = new();
}

public class PawnCapacitiesHandler
{
    public Dictionary<PawnCapacityDef, float> levels = new();

    /// <summary>
    /// An unset capacity gives 1 here; the game works out levels from the pawn's body.
    /// </summary>
    public float GetLevel(PawnCapacityDef capacity) => levels.GetValueOrDefault(capacity, 1f);
}

public class HediffSet
{
    public List<HediffDef> hediffs = new();

    public bool HasHediff(HediffDef def) => hediffs.Contains(def);
}
