/*
 * Tests the mod against the stubs. The constructor points settings at a fresh temp folder, builds
 * a mod, runs the startup class constructor with console output captured, and registers the
 * Inhumanized and Inhuman defs. Active builds a pawn from its arguments and returns whether the
 * thought worker reports the thought active. The stub's own answer is just the pawn's dead-apparel
 * flag, and the tests expect each rule to turn that off.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using HarmonyLib;
using RimWorld;
using UnityEngine;
using Verse;
using WearingTaintedApparel;
using Xunit;

// One class, so that xunit runs its tests one at a time over the static state that they share.
public class ModTests
{
    /// <summary>
    /// It is static so that it keeps the startup output: the class constructor runs once per
    /// process, so only the first test's constructor writes to it.
    /// </summary>
    static readonly StringWriter StartupLog = new();
    static readonly HediffDef Inhumanized = new() { defName = "Inhumanized" };
    static readonly MemeDef Inhuman = new() { defName = "Inhuman" };
    readonly WearingTaintedApparelMod mod;

    public ModTests()
    {
        // A fresh empty folder for each test, so settings saved by one test don't load in the
        // next.
        Mod.SettingsFolder = Directory.CreateTempSubdirectory().FullName;
        mod = new WearingTaintedApparelMod(new ModContentPack());
        var console = Console.Out;
        Console.SetOut(StartupLog);
        RuntimeHelpers.RunClassConstructor(typeof(WearingTaintedApparel_Main).TypeHandle);
        Console.SetOut(console);
        DefDatabase<HediffDef>.Add(Inhumanized);
        DefDatabase<MemeDef>.Add(Inhuman);
    }

    static bool Active(string def = "DeadMansApparel", bool dead = true, bool flag = false, float sight = 1f, bool inhumanized = false, bool ideology = false, bool meme = false)
    {
        // The settings and ModsConfig are static, so every call sets them; otherwise a value from
        // an earlier call would carry over.
        WearingTaintedApparelMod.settings.ignoreAllTainted = flag;
        ModsConfig.IdeologyActive = ideology;
        var pawn = new Pawn { wearsApparelOfTheDead = dead };
        pawn.health.capacities.levels[PawnCapacityDefOf.Sight] = sight;
        if (inhumanized) pawn.health.hediffSet.hediffs.Add(Inhumanized);
        if (meme) pawn.Ideo.memes.Add(Inhuman);
        return new ThoughtWorker { def = new ThoughtDef { defName = def } }.CurrentState(pawn).Active;
    }

    [Fact]
    public void ModLoadWithNothingSavedGivesFalse() => Assert.False(WearingTaintedApparelMod.settings.ignoreAllTainted);

    [Fact]
    public void SettingsWindowClickIsSavedAndLoadedByNextMod()
    {
        Assert.Equal("死者衣物穿戴 (Tainted Apparel)", mod.SettingsCategory());
        // Toggles the first checkbox drawn; the test expects that checkbox to be ignoreAllTainted.
        Listing_Standard.Click = 0;
        mod.DoSettingsWindowContents(new Rect());
        Assert.True(WearingTaintedApparelMod.settings.ignoreAllTainted);
        mod.WriteSettings();
        new WearingTaintedApparelMod(new ModContentPack());
        Assert.True(WearingTaintedApparelMod.settings.ignoreAllTainted);
    }

    [Fact]
    public void StartupAppliesPatchAndLogs()
    {
        Assert.True(Harmony.HasAnyPatches("YourName.WearingTaintedApparel"));
        Assert.Contains("[死者衣物穿戴]", StartupLog.ToString());
    }

    [Fact]
    public void EachRuleSwitchesThoughtOff()
    {
        Assert.True(Active());
        Assert.False(Active(flag: true));
        Assert.False(Active(sight: 0f));
        Assert.False(Active(inhumanized: true));
        Assert.False(Active(ideology: true, meme: true));
    }

    [Fact]
    public void RuleLeavesThoughtAsItIsOtherwise()
    {
        Assert.True(Active(sight: 0.05f));
        Assert.True(Active(meme: true));
        Assert.True(Active(def: "Naked", flag: true));
        Assert.False(Active(dead: false));
    }
}
