namespace VehicleDynamics
{
    /// <summary>
    /// Hand brake state holder; it starts released.
    /// </summary>
    public class VehicleBrakes : IVehicleBrakes
    {
        public bool HandBrakeEngaged { get; private set; }

        public void EngageHandBrake(bool isEngaged)
        {
            HandBrakeEngaged = isEngaged;
        }
    }
}
