/*
 * Drives the LMV and RG31 ignition controllers through switch, brake, gear, heater and battery
 * changes, advancing the shared clock with Time.Step after each and asserting Status. Each test
 * builds its parts into a VehicleContainer and calls Init first, and each assertion depends on the
 * state the earlier steps left.
 */
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;
using VehiclePhysics;
using Xunit;

namespace VehicleDynamics.Tests
{
    public class MilitaryIgnitionTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so these parts start fresh in
        /// each test.
        /// </summary>
        private readonly VehicleBase vehicleBase = new VehicleBase(2, VehicleBase.WheelPos.Default);
        private readonly VehicleBrakes brakes = new VehicleBrakes();
        private readonly Gearbox gearbox = new Gearbox();

        [Fact]
        public void LMVIgnitesWithHandbrakeAndNeutralOnlyOnceTheHeatersStop()
        {
            var ignition = new MilitaryLMVIgnitionControllerComponent();
            new VehicleContainer(new Vehicle(vehicleBase, brakes), gearbox, ignition).Init();
            ignition.DashboardEnabled = ignition.TgcEnabled = ignition.Ignition = true;
            Time.Step(1f);
            // With every switch on but the handbrake off and no gear chosen, the LMV reports
            // Drive, not Ignite.
            Assert.Equal(IgnitionState.Drive, ignition.Status);
            brakes.EngageHandBrake(true);
            gearbox.SetAutomaticMode(GearboxAutomaticGear.N);
            Time.Step(1f);
            Assert.Equal(IgnitionState.Ignite, ignition.Status);
            // Bus reads the Pedals_States6 input channel from the vehicle data; in Ignite the LMV
            // is expected to put 2 there.
            Assert.Equal(2, Scene.Bus(vehicleBase));

            ignition.ActivateHeaters();
            // Heaters hold the status at Drive: it is still Drive 3.5 s after activation, the
            // blinking has stopped by 4.5 s, and Ignite returns one 0.02 s step later.
            Time.Step(3.5f);
            Assert.Equal(IgnitionState.Drive, ignition.Status);
            Time.Step(1f);
            Assert.False(ignition.HeatersBlinking);
            Time.Step(0.02f);
            Assert.Equal(IgnitionState.Ignite, ignition.Status);

            ignition.ActivateHeaters();
            Time.Step(1f);
            Assert.Equal(IgnitionState.Drive, ignition.Status);
            // Switching the heaters off early brings Ignite back within the next second.
            ignition.DeactivateHeaters();
            Time.Step(1f);
            Assert.Equal(IgnitionState.Ignite, ignition.Status);

            ignition.SetBlocked(true);
            // Once blocked, turning the dashboard off leaves the status at Ignite.
            ignition.DashboardEnabled = false;
            Time.Step(1f);
            Assert.True(ignition.IsBlocked);
            Assert.Equal(IgnitionState.Ignite, ignition.Status);
        }

        [Fact]
        public void RG31NeedsBothBatteriesAndLowGearsAndLightsEveryLampWhenIgniteFallsToOff()
        {
            var transferBox = new TransferBox();
            var ignition = new MilitaryRG31IgnitionControllerComponent();
            new VehicleContainer(new Vehicle(vehicleBase), brakes, gearbox, transferBox, ignition).Init();
            brakes.EngageHandBrake(true);
            gearbox.SetAutomaticMode(GearboxAutomaticGear.N);
            ignition.DashboardEnabled = ignition.Battery1Enabled = ignition.Ignition = true;
            Time.Step(1f);
            // Battery 1 alone leaves the RG31 Off; battery 2 is also needed to reach Drive, and
            // low gears to reach Ignite.
            Assert.Equal(IgnitionState.Off, ignition.Status);
            ignition.Battery2Enabled = true;
            Time.Step(1f);
            Assert.Equal(IgnitionState.Drive, ignition.Status);
            transferBox.EngageLowGears(true);
            Time.Step(1f);
            Assert.Equal(IgnitionState.Ignite, ignition.Status);

            ignition.Battery1Enabled = false;
            Time.Step(1f);
            Assert.Equal(IgnitionState.Off, ignition.Status);
            Assert.Equal(0, Scene.Bus(vehicleBase));
            bool[] Lamps() => new[] { ignition.SolenLight, ignition.BatteryChargeLight, ignition.LowOilPressureLight, ignition.TransmissionModLight, ignition.EngineRedLight, ignition.EngineYellowLight };
            Assert.All(Lamps(), Assert.True);
            // After battery 1 drops, the lamps are still lit at 5.5 s and all out by 6.5 s.
            Time.Step(4.5f);
            Assert.All(Lamps(), Assert.True);
            Time.Step(1f);
            Assert.All(Lamps(), Assert.False);

            ignition.SetBlocked(true);
            ignition.Battery1Enabled = true;
            Time.Step(1f);
            Assert.True(ignition.IsBlocked);
            // While blocked, turning battery 1 back on leaves the status Off.
            Assert.Equal(IgnitionState.Off, ignition.Status);
        }
    }
}
