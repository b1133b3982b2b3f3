// Stand-in for the physics asset's common tools: geometry helpers.
using UnityEngine;

namespace EdyCommonTools
{
    public static class MathUtility
    {
        public static Vector3 ClosestPointOnPlane(Vector3 planePoint, Vector3 planeNormal, Vector3 point)
        {
            float distance = Vector3.Dot(point - planePoint, planeNormal) / Vector3.Dot(planeNormal, planeNormal);
            return point - planeNormal * distance;
        }
    }
}
