/*
 * Key positions: Off is 0, Drive 1 and Ignite 2, the integers the bus carries.
 */
namespace VehicleDynamics
{
    public enum IgnitionState
    {
        Off,
        Drive,
        Ignite
    }
}
