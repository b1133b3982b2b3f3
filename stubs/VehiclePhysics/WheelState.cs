// Stand-in for the vehicle-physics asset's WheelState: the wheel's ground contact.
namespace VehiclePhysics
{
    public class WheelState
    {
        public UnityEngine.WheelHit hit;
    }
}
