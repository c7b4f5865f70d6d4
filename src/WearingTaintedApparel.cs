/*
 * Turns off the "DeadMansApparel" thought by adding a Harmony postfix to
 * ThoughtWorker.CurrentState. A persisted settings flag is loaded into a static field when the mod
 * is constructed, and the postfix reads it. At startup the static constructor applies every patch.
 * The postfix acts only on an active result for that thought. It sets the result to inactive when
 * the first of these holds: the global flag is on, sight is near zero, the pawn has the
 * "Inhumanized" hediff, or its ideoligion has the "Inhuman" meme.
 */
using HarmonyLib;
using RimWorld;
using UnityEngine;
using Verse;

namespace WearingTaintedApparel
{
    // 1. 设置数据类
    public class WearingTaintedApparelSettings : ModSettings
    {
        public bool ignoreAllTainted = false;

        public override void ExposeData()
        {
            base.ExposeData();
            // When the key is absent from saved settings, the flag falls back to false, so the
            // thought stays on by default.
            Scribe_Values.Look(ref ignoreAllTainted, "ignoreAllTainted", false);
        }
    }

    // 2. Mod 主类
    public class WearingTaintedApparelMod : Mod
    {
        public static WearingTaintedApparelSettings settings;

        public WearingTaintedApparelMod(ModContentPack content) : base(content)
        {
            // The postfix reads this static field without a null check, so it must be assigned
            // before any thought is evaluated.
            settings = GetSettings<WearingTaintedApparelSettings>();
        }

        // 3. 设置窗口 UI 描述
        public override void DoSettingsWindowContents(Rect inRect)
        {
            Listing_Standard listingStandard = new Listing_Standard();
            listingStandard.Begin(inRect);
            listingStandard.CheckboxLabeled(
                "所有人物漠视死者衣物 (All pawns ignore tainted apparel)",
                ref settings.ignoreAllTainted,
                "勾选后，游戏内所有角色（无论何种特性与文化）都将不再介意穿戴死者衣物。"
            );
            listingStandard.End();
            base.DoSettingsWindowContents(inRect);
        }

        // 4. 游戏内设置选项卡名称
        public override string SettingsCategory()
        {
            return "死者衣物穿戴 (Tainted Apparel)";
        }
    }

    [StaticConstructorOnStartup]
    public static class WearingTaintedApparel_Main
    {
        static WearingTaintedApparel_Main()
        {
            var harmony = new Harmony("YourName.WearingTaintedApparel");
            // Applies every HarmonyPatch-attributed class in this assembly, including the
            // CurrentState postfix below.
            harmony.PatchAll();
            Log.Message("[死者衣物穿戴] C# 核心已加载，全局设置功能已启用！");
        }
    }

    [HarmonyPatch(typeof(ThoughtWorker), "CurrentState")]
    public static class Patch_ThoughtWorker_CurrentState
    {
        public static void Postfix(ThoughtWorker __instance, Pawn p, ref ThoughtState __result)
        {
            // The postfix can only switch an already active thought off, never on, and it ignores
            // every other thought def.
            if (__result.Active && __instance.def != null && __instance.def.defName == "DeadMansApparel")
            {
                // 核心逻辑优先级：全局开关开启时，直接强制忽略
                if (WearingTaintedApparelMod.settings.ignoreAllTainted)
                {
                    __result = ThoughtState.Inactive;
                    return;
                }

                if (p != null)
                {
                    if (p.health != null && p.health.capacities != null)
                    {
                        // 检查视觉
                        if (p.health.capacities.GetLevel(PawnCapacityDefOf.Sight) < 0.01f)
                        {
                            // Capacity levels below 0.01 count as blind: a level of 0.0 suppresses
                            // the thought, while 0.05 does not.
                            __result = ThoughtState.Inactive;
                            return;
                        }
                        // 检查非人化
                        HediffDef inhumanHediff = DefDatabase<HediffDef>.GetNamedSilentFail("Inhumanized");
                        // GetNamedSilentFail returns null when no such def is loaded, and the null
                        // check then skips this test.
                        if (inhumanHediff != null && p.health.hediffSet.HasHediff(inhumanHediff))
                        {
                            __result = ThoughtState.Inactive;
                            return;
                        }
                    }

                    // 检查非人迷因
                    if (ModsConfig.IdeologyActive && p.Ideo != null)
                    {
                        // Only looked up when Ideology is active and the pawn has an ideoligion,
                        // so this step is skipped otherwise.
                        MemeDef inhumanMeme = DefDatabase<MemeDef>.GetNamedSilentFail("Inhuman");
                        if (inhumanMeme != null && p.Ideo.HasMeme(inhumanMeme))
                        {
                            __result = ThoughtState.Inactive;
                        }
                    }
                }
            }
        }
    }
}
