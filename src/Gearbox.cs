namespace VehicleDynamics
{
    /// <summary>
    /// Automatic gear selector state holder; it starts in P.
    /// </summary>
    public class Gearbox : IGearbox
    {
        private GearboxAutomaticGear automaticMode;

        public GearboxAutomaticGear GetAutomaticMode()
        {
            return automaticMode;
        }

        public void SetAutomaticMode(GearboxAutomaticGear gear)
        {
            automaticMode = gear;
        }
    }
}
