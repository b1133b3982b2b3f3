/*
 * Converts WheelPosition to VehicleBase's wheel position by underlying numeric value, so matching
 * members must share values.
 */
using VehiclePhysics;

namespace VehicleDynamics
{
    public static class WheelPositionExtension
    {
        public static VehicleBase.WheelPos Translate2VehicleBaseWheelPos(this WheelPosition me)
        {
            return (VehicleBase.WheelPos) me;
        }
    }
}
