/*
 * Runs a PowerTrain from Scene.NewPowerTrain alone in a VehicleContainer, stepping the clock 0.02
 * s between settings and asserting rpm, torque, clutch and fuel values. The engine runs only once
 * both IgnitionEnabled and IgnitionCmd are set.
 */
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;
using Xunit;

namespace VehicleDynamics.Tests
{
    public class PowerTrainTests
    {
        [Fact]
        public void PowerTrainStartsTakesRpmFromThrottleAndClutchAndStallsOnAFuelBlock()
        {
            var powerTrain = Scene.NewPowerTrain();
            new VehicleContainer(powerTrain).Init();
            powerTrain.IgnitionEnabled = true;
            Time.Step(0.02f);
            Assert.False(powerTrain.IsRunning);
            powerTrain.IgnitionCmd = true;
            Time.Step(0.02f);
            Assert.Equal(powerTrain.MinRpm, powerTrain.Rpm());

            powerTrain.gear = 1;
            powerTrain.ClutchEngaged = 0.5f;
            powerTrain.OutputRpm = 400;
            powerTrain.Throttle = 0.5f;
            Time.Step(0.02f);
            // The expected 800 is the 400 output rpm times gear 1's ratio of 2.
            Assert.Equal(800f, powerTrain.Rpm());
            Assert.Equal(500f, powerTrain.OutputTorque, 3);
            Assert.Equal(800f / 2700f * 0.94f, powerTrain.getFuelRate(), 5);

            powerTrain.BlockFuelFlow(true);
            powerTrain.SetFuelRatio(0.2f);
            Time.Step(0.02f);
            // With fuel flow blocked the engine stops, the 0.2 fuel ratio reads back as 1, rpm
            // falls to the 400 output rpm and the fuel rate is zero.
            Assert.False(powerTrain.IsRunning);
            Assert.Equal(1f, powerTrain.FuelRatio);
            Assert.Equal(400f, powerTrain.Rpm());
            Assert.Equal(0f, powerTrain.getFuelRate());
        }

        [Fact]
        public void NeutralOpensTheClutchAndAGearOutsideTheCurvesGivesNoTorque()
        {
            var powerTrain = Scene.NewPowerTrain();
            new VehicleContainer(powerTrain).Init();
            powerTrain.IgnitionEnabled = powerTrain.IgnitionCmd = true;
            powerTrain.ClutchEngaged = 1f;
            powerTrain.OutputRpm = 400;
            Time.Step(0.02f);
            powerTrain.Throttle = 0.5f;
            Time.Step(0.02f);
            // The gear is left unset here, and the clutch reads 0 after the step although it was
            // set to 1.
            Assert.Equal(0f, powerTrain.ClutchEngaged);
            Assert.Equal(800f, powerTrain.Rpm());
            Assert.Equal(500f, powerTrain.EngineTorque);

            powerTrain.gear = -1;
            Time.Step(0.02f);
            // Gear -1 lies outside the gear curves, so the engine torque drops to 0.
            Assert.Equal(0f, powerTrain.EngineTorque);
        }
    }
}
