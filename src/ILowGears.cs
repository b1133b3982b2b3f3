/*
 * Read-only low-gear flag; TransferBox implements it and keeps the setter.
 */
namespace VehicleDynamics
{
    public interface ILowGears
    {
        bool LowGearsEngaged { get; }
    }
}
