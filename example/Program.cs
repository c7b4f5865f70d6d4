// Does the game's part on the stand-in in stubs/, as the options in README.md ask.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using RimWorld;
using UnityEngine;
using Verse;
using WearingTaintedApparel;

var mod = new WearingTaintedApparelMod(new ModContentPack());
// Runs the static constructor of each type in the mod's assembly marked
// StaticConstructorOnStartup, as the game does at startup; without this the mod's startup code
// never runs.
foreach (var type in mod.GetType().Assembly.GetTypes().Where(type => type.IsDefined(typeof(StaticConstructorOnStartupAttribute), false)))
    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
var thought = new ThoughtDef { defName = "DeadMansApparel" };
var inhumanized = new HediffDef { defName = "Inhumanized" };
var inhuman = new MemeDef { defName = "Inhuman" };
DefDatabase<HediffDef>.Add(inhumanized);
DefDatabase<MemeDef>.Add(inhuman);

if (args.Contains("--window"))
{
    Console.WriteLine("== " + mod.SettingsCategory());
    // Click 0 toggles the first checkbox drawn; -1 counts down past zero, so no checkbox toggles.
    Listing_Standard.Click = args.Contains("--click") ? 0 : -1;
    mod.DoSettingsWindowContents(new Rect());
    // Saves to Config/WearingTaintedApparelMod.txt, one label=value line a setting.
    mod.WriteSettings();
}

ModsConfig.IdeologyActive = args.Contains("--ideology");
var pawn = new Pawn { wearsApparelOfTheDead = args.Contains("--dead") };
int sight = Array.IndexOf(args, "--sight");
if (sight >= 0)
    pawn.health.capacities.levels[PawnCapacityDefOf.Sight] = float.Parse(args[sight + 1]);
if (args.Contains("--inhumanized"))
    pawn.health.hediffSet.hediffs.Add(inhumanized);
if (args.Contains("--inhuman-meme"))
    pawn.Ideo.memes.Add(inhuman);
Console.WriteLine("DeadMansApparel active: " + new ThoughtWorker { def = thought }.CurrentState(pawn).Active);
