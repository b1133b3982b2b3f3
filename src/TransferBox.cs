namespace VehicleDynamics
{
    /// <summary>
    /// Transfer box state holder; it starts in the high range.
    /// </summary>
    public class TransferBox : ILowGears
    {
        public bool LowGearsEngaged { get; private set; }

        public void EngageLowGears(bool isEngaged)
        {
            LowGearsEngaged = isEngaged;
        }
    }
}
