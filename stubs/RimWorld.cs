// A plain stand-in for the game: its types in RimWorld and UnityEngine.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Verse;

namespace UnityEngine
{
    public struct Rect { }
}

namespace RimWorld
{
    public static class PawnCapacityDefOf
    {
        /// <summary>
        /// A fresh def here; the game fills DefOf fields from its loaded defs.
        /// </summary>
        public static PawnCapacityDef Sight = new();
    }

    public class MemeDef : Def { }

    public class Ideo
    {
        public List<MemeDef> memes = new();

        public bool HasMeme(MemeDef meme) => memes.Contains(meme);
    }

    public class ThoughtDef : Def { }

    public struct ThoughtState
    {
        public bool Active;
        public static ThoughtState Inactive => default;
    }

    public class ThoughtWorker
    {
        public ThoughtDef def;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ThoughtState CurrentState(Pawn p) => new() { Active = p.wearsApparelOfTheDead };
    }
}
