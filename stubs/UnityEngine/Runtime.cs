// A stand-in for the Unity engine, not the engine: the Boo and UnityScript runtime helpers that the converted scripts call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string lhs, string rhs) { return string.Concat(lhs, rhs); }

        public static string op_Addition(string lhs, object rhs) { return string.Concat(lhs, rhs); }
    }
}

namespace Boo.Lang
{
    /// <summary>The namespace the scripts import; they use nothing of it.</summary>
    internal static class Builtins { }
}

namespace UnityScript.Lang
{
    public static class Extensions
    {
        public static int get_length(this string s) { return s.Length; }
    }
}
