// Stand-ins for Beebyte.Obfuscator (the Skip attribute, which only tells the obfuscator to leave
// a type alone), and for the DG.Tweening and UnityEngine.UI namespaces (nothing in them is called).
namespace Beebyte.Obfuscator
{
    [System.AttributeUsage(System.AttributeTargets.All)]
    public sealed class SkipAttribute : System.Attribute { }
}

namespace DG.Tweening
{
    /// <summary>Keeps the namespace in the build; src/ imports it and calls nothing in it.</summary>
    internal static class NamespaceMarker { }
}
namespace UnityEngine.UI
{
    /// <summary>Keeps the namespace in the build; src/ imports it and calls nothing in it.</summary>
    internal static class NamespaceMarker { }
}
