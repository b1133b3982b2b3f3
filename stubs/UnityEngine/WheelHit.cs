// Stand-in for the Unity engine's WheelHit: the wheel's contact point.
namespace UnityEngine
{
    public struct WheelHit
    {
        public Vector3 point;
    }
}
