// Stand-in for the vehicle-physics asset's VehicleBase: a wheel layout of axles with Default, Left
// and Right slots (null where no wheel is mounted), the vehicle's data bus and its transform.
namespace VehiclePhysics
{
    public class VehicleBase
    {
        public enum WheelPos { Default, Left, Right }

        public enum VehicleSleepCriteria { Never, Relaxed, Normal, Strict }

        private const int SlotsPerAxle = 3;

        public readonly DataBus data = new DataBus();

        public readonly WheelState[] wheelState;

        public readonly UnityEngine.Transform cachedTransform = new UnityEngine.Transform();

        public VehicleBase(int axleCount, params WheelPos[] mountedPositions)
        {
            wheelState = new WheelState[axleCount * SlotsPerAxle];
            for (int axle = 0; axle < axleCount; axle++)
            {
                foreach (var position in mountedPositions)
                {
                    wheelState[GetWheelIndex(axle, position)] = new WheelState();
                }
            }
        }

        public int GetAxleCount()
        {
            return wheelState.Length / SlotsPerAxle;
        }

        public int GetWheelIndex(int axle, WheelPos position)
        {
            if (axle < 0 || axle >= GetAxleCount())
            {
                return -1;
            }

            return axle * SlotsPerAxle + (int)position;
        }
    }
}
