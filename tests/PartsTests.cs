/*
 * Checks that a kickstand reports each mount state it is given, and that every member of two enums
 * translates to a member with the same name.
 */
using System;
using VehiclePhysics;
using Xunit;

namespace VehicleDynamics.Tests
{
    public class PartsTests
    {
        [Fact]
        public void KickstandMounts()
        {
            IKickstand kickstand = new Kickstand();
            kickstand.Mount(true);
            Assert.True(kickstand.IsMounted);
            kickstand.Mount(false);
            Assert.False(kickstand.IsMounted);
        }

        [Fact]
        public void EnumsTranslateToTheSameNames()
        {
            foreach (VehicleBase.VehicleSleepCriteria criteria in Enum.GetValues(typeof(VehicleBase.VehicleSleepCriteria)))
            {
                // ToString on an undefined enum value yields its number, so a member with no named
                // counterpart in the target enum fails here.
                Assert.Equal(criteria.ToString(), criteria.Translate2SleepCriteria().ToString());
            }

            foreach (WheelPosition position in Enum.GetValues(typeof(WheelPosition)))
            {
                Assert.Equal(position.ToString(), position.Translate2VehicleBaseWheelPos().ToString());
            }
        }
    }
}
