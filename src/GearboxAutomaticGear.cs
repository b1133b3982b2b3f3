/*
 * Automatic selector positions; P is 0, so a new field starts in P.
 */
namespace VehicleDynamics
{
    public enum GearboxAutomaticGear
    {
        P,
        R,
        N,
        D
    }
}
