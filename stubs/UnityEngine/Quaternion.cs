// Stand-in for the Unity engine's Quaternion, kept as Euler angles in 0..360, applied z, then x,
// then y.
namespace UnityEngine
{
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(float x, float y, float z)
        {
            // Unity rebuilds eulerAngles from the rotation, so Euler(100, 0, 0) reads back as (80,
            // 180, 180); this stub keeps the wrapped input.
            return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 v)
        {
            Vector3 e = rotation.eulerAngles * Mathf.Deg2Rad;
            float cz = (float)System.Math.Cos(e.z), sz = (float)System.Math.Sin(e.z);
            float cx = (float)System.Math.Cos(e.x), sx = (float)System.Math.Sin(e.x);
            float cy = (float)System.Math.Cos(e.y), sy = (float)System.Math.Sin(e.y);
            v = new Vector3(v.x * cz - v.y * sz, v.x * sz + v.y * cz, v.z);
            v = new Vector3(v.x, v.y * cx - v.z * sx, v.y * sx + v.z * cx);
            return new Vector3(v.x * cy + v.z * sy, v.y, v.z * cy - v.x * sy);
        }

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }
    }
}
