/*
 * Tilt readings: angles in degrees, Grade in percent, and peak roll and pitch.
 */
namespace VehicleDynamics
{
    public interface IInclinometer
    {
        float Slope { get; }

        float Grade { get; }

        float Rolling { get; }

        float Pitching { get; }

        float MaxRolling { get; }

        float MaxPitching { get; }
    }
}
