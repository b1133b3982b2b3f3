namespace VehicleDynamics
{
    // Same values as VehicleBase.VehicleSleepCriteria, which SleepCriteriaExtension casts from.
    public enum SleepCriteria
    {
        Never,
        Relaxed,
        Normal,
        Strict
    }
}
