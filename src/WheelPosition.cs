namespace VehicleDynamics
{
    // Same values as VehicleBase.WheelPos, which WheelPositionExtension casts to.
    public enum WheelPosition
    {
        Default,
        Left,
        Right
    }
}
