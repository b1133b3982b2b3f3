/*
 * Converts VehicleBase's sleep criteria to SleepCriteria by underlying numeric value, so matching
 * members must share values.
 */
using VehiclePhysics;

namespace VehicleDynamics
{
	public static class SleepCriteriaExtension
	{
		public static SleepCriteria Translate2SleepCriteria(this VehicleBase.VehicleSleepCriteria me)
		{
			return (SleepCriteria) me;
		}
	}
}
