/*
 * Xunit checks of InclinometerController: slope and grade from wheel contact points, their zeroing
 * while a spawn is open, and roll and pitch from the controller's own transform rotation. xunit
 * builds a new fixture for each test. The Unity stubs' static clock and list of live behaviours
 * still carry over between tests.
 */
using System.Reflection;
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;
using VehiclePhysics;
using Xunit;
using Zenject;

namespace VehicleDynamics.Tests
{
    public class InclinometerTests
    {
        private readonly InclinometerController inclinometer = new InclinometerController();
        private readonly VehicleBase vehicleBase = new VehicleBase(3, VehicleBase.WheelPos.Left, VehicleBase.WheelPos.Right);
        private readonly VehicleContainer container;

        public InclinometerTests()
        {
            container = new VehicleContainer(new Vehicle(vehicleBase, inclinometer));
            // Unlike Program, this searches only non-public methods for Inject.
            foreach (var method in typeof(InclinometerController).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (method.IsDefined(typeof(InjectAttribute)))
                {
                    method.Invoke(inclinometer, new object[] { container });
                }
            }

            container.Init();
        }

        // Only the right wheels of front axle 0 and rear axle 2, 4 m apart, touch the ground.
        private void Tilt(float degrees)
        {
            // Rise of the front contact over 4 m between axles: 4 × tan 10° ≈ 0.705 m.
            float rise = 4f * Mathf.Tan(degrees * Mathf.Deg2Rad);
            vehicleBase.wheelState[vehicleBase.GetWheelIndex(0, VehicleBase.WheelPos.Right)].hit.point = new Vector3(1f, rise, 2f);
            vehicleBase.wheelState[vehicleBase.GetWheelIndex(2, VehicleBase.WheelPos.Right)].hit.point = new Vector3(1f, 0f, -2f);
        }

        [Fact]
        public void SlopeAndGradeComeFromTheRightWheelsAndReadZeroDuringASpawn()
        {
            Tilt(10f);
            Time.Step(0.02f);
            Assert.Equal(10f, inclinometer.Slope, 3);
            // Grade is 100 × tan 10° ≈ 17.633 percent.
            Assert.Equal(17.633f, inclinometer.Grade, 2);

            container.StartSpawn();
            Time.Step(0.02f);
            Assert.Equal(0f, inclinometer.Slope);
            Assert.Equal(0f, inclinometer.Grade);
            container.CompleteSpawn();
            Tilt(-40f);
            Time.Step(0.02f);
            Assert.Equal(-40f, inclinometer.Slope, 3);
            // The grade is expected at exactly -50, not at 100 × tan(-40°) ≈ -83.9.
            Assert.Equal(-50f, inclinometer.Grade);

            // Every contact point of this new base stays at the origin, so the slope must read 0.
            inclinometer.SetVehiclePhysics(new VehicleBase(2, VehicleBase.WheelPos.Left));
            Time.Step(0.02f);
            Assert.Equal(0f, inclinometer.Slope);
        }

        [Fact]
        public void RollingIsSignInvertedAndItsPeakStays()
        {
            // Euler keeps 350, a 10 degree roll the other way, which Rolling must report as +10;
            // these readings need no frame step.
            inclinometer.transform.rotation = Quaternion.Euler(0f, 0f, 350f);
            Assert.Equal(10f, inclinometer.Rolling, 3);
            inclinometer.transform.rotation = Quaternion.Euler(5f, 0f, 0f);
            Assert.Equal(0f, inclinometer.Rolling);
            Assert.Equal(10f, inclinometer.MaxRolling, 3);
            Assert.Equal(-5f, inclinometer.Pitching, 3);
            Assert.Equal(5f, inclinometer.MaxPitching, 3);
        }
    }
}
