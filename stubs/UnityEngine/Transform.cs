// Stand-in for the Unity engine's Transform: position and rotation of an object.
namespace UnityEngine
{
    public class Transform
    {
        public Vector3 position { get; set; }

        public Quaternion rotation { get; set; }

        public Vector3 right => rotation * Vector3.right;
    }
}
