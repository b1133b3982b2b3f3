// Stand-in for the Unity engine's Rect: a screen rectangle; nothing here reads its members.
namespace UnityEngine
{
    public struct Rect
    {
    }
}
