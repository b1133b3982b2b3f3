/*
 * Engine access: minimum and current rpm, and a switch that blocks fuel flow.
 */
namespace VehicleDynamics
{
    public interface IEngine
    {
        float MinRpm { get; }

        float Rpm();

        void BlockFuelFlow(bool isBlocked);
    }
}
