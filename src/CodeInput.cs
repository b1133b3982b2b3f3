/*
 * Index of the data bus input slot that carries the ignition state.
 */
namespace VehicleDynamics
{
    public enum CodeInput
    {
        Pedals_States6
    }
}
