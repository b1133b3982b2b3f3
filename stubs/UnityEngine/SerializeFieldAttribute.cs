// Stand-in for the Unity engine's SerializeField attribute: marks a field the inspector shows.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : System.Attribute
    {
    }
}
