// Stand-in for the Unity engine's Mathf.
namespace UnityEngine
{
    public static class Mathf
    {
        public const float Deg2Rad = (float)(System.Math.PI / 180.0);

        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

        public static float Clamp01(float value) => Clamp(value, 0f, 1f);

        public static float Abs(float f) => System.Math.Abs(f);

        public static float Floor(float f) => (float)System.Math.Floor(f);

        public static float Tan(float f) => (float)System.Math.Tan(f);
    }
}
