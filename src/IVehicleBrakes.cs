/*
 * Read-only hand brake flag; VehicleBrakes implements it and keeps the setter.
 */
namespace VehicleDynamics
{
    public interface IVehicleBrakes
    {
        bool HandBrakeEngaged { get; }
    }
}
