/*
 * Xunit checks of four ignition classes, each wired through a VehicleContainer as a scene would
 * wire it and, where an engine matters, given Scene.NewPowerTrain. They fix what blocking does to
 * key, status, events and bus value, and how spawn, refresh and shutdown act. Time.Step is used
 * wherever the power train must react.
 */
using System.Collections.Generic;
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;
using VehiclePhysics;
using Xunit;

namespace VehicleDynamics.Tests
{
    public class IgnitionTests
    {
        [Fact]
        public void GenericIgnitionBlockedReadsTheEngineAndSpawnResetsIt()
        {
            var powerTrain = Scene.NewPowerTrain();
            var ignition = new GenericIgnition();
            var container = new VehicleContainer(powerTrain, ignition);
            container.Init();
            var heard = new List<IgnitionState>();
            ignition.OnStatusChanged += heard.Add;

            ignition.SetBlocked(true);
            ignition.SetKeyStatus(IgnitionState.Ignite);
            // Nothing links this ignition to the power train, so the chained assignment sets both
            // flags by hand before the step.
            powerTrain.IgnitionEnabled = powerTrain.IgnitionCmd = true;
            Time.Step(0.02f);
            ignition.SetKeyStatus(IgnitionState.Drive);
            // This exact list means the block, the Ignite key and the step reported nothing, and
            // the Drive key reported Drive, then Off.
            Assert.Equal(new[] { IgnitionState.Drive, IgnitionState.Off }, heard);

            ignition.SetBlocked(false);
            ignition.SetKeyStatus(IgnitionState.Ignite);
            // With the block lifted and Ignite turned, a spawn start must still return both key
            // and status to Off.
            container.StartSpawn();
            Assert.Equal(IgnitionState.Off, ignition.KeyStatus);
            Assert.Equal(IgnitionState.Off, ignition.Status);
        }

        [Fact]
        public void IgnitionControllerWritesTheBusAndItsBlockStallsTheEngine()
        {
            var powerTrain = Scene.NewPowerTrain();
            var vehicleBase = new VehicleBase(2, VehicleBase.WheelPos.Default);
            var ignition = new IgnitionController();
            // The ignition is only an interior part, so it reaches the VehicleBase through
            // Vehicle.InitWithDependencies.
            new VehicleContainer(new Vehicle(vehicleBase, powerTrain, ignition), powerTrain).Init();

            ignition.SetKeyStatus(IgnitionState.Ignite);
            // 2 is IgnitionState.Ignite.
            Assert.Equal(2, Scene.Bus(vehicleBase));
            powerTrain.IgnitionEnabled = powerTrain.IgnitionCmd = true;
            Time.Step(0.02f);
            Assert.True(powerTrain.IsRunning);

            // Blocking drops status and bus to Off at once; the next frame stops the engine even
            // though both flags stay set.
            ignition.SetBlocked(true);
            Assert.Equal(IgnitionState.Off, ignition.Status);
            Assert.Equal(0, Scene.Bus(vehicleBase));
            Time.Step(0.02f);
            Assert.False(powerTrain.IsRunning);

            ignition.SetKeyStatus(IgnitionState.Drive);
            Assert.Equal(IgnitionState.Drive, ignition.Status);
        }

        [Fact]
        public void IgnitionControllerComponentForwardsItsEventAndRereadsTheBus()
        {
            var powerTrain = Scene.NewPowerTrain();
            var vehicleBase = new VehicleBase(2, VehicleBase.WheelPos.Default);
            var ignition = new IgnitionControllerComponent();
            var container = new VehicleContainer(new Vehicle(vehicleBase, powerTrain), powerTrain, ignition);
            container.Init();
            var heard = new List<IgnitionState>();
            ignition.OnStatusChanged += heard.Add;

            ignition.SetKeyStatus(IgnitionState.Drive);
            // Refreshing must make the status follow this bus value, and the final list shows that
            // this change raised no event.
            vehicleBase.data.Set(Channel.Input, (int)CodeInput.Pedals_States6, (int)IgnitionState.Ignite);
            container.RefreshDependencies();
            Assert.Equal(IgnitionState.Ignite, ignition.Status);

            container.Shutdown();
            // After Shutdown, this key change must go unreported.
            ignition.SetKeyStatus(IgnitionState.Off);
            Assert.Equal(new[] { IgnitionState.Drive }, heard);
        }

        [Fact]
        public void IgnitionWithoutEngineWritesStateMinusOneAndFreezesWhileBlocked()
        {
            var vehicleBase = new VehicleBase(2, VehicleBase.WheelPos.Default);
            var ignition = new IgnitionWithoutEngine();
            new VehicleContainer(new Vehicle(vehicleBase, ignition)).Init();
            var heard = new List<IgnitionState>();
            ignition.OnStatusChanged += heard.Add;
            // -1 is Off (0) minus one; after Drive (1) the bus reads 0.
            Assert.Equal(-1, Scene.Bus(vehicleBase));

            ignition.SetKeyStatus(IgnitionState.Ignite);
            ignition.SetKeyStatus(IgnitionState.Drive);
            Assert.Equal(0, Scene.Bus(vehicleBase));

            ignition.SetBlocked(true);
            ignition.SetKeyStatus(IgnitionState.Off);
            Assert.Equal(IgnitionState.Off, ignition.KeyStatus);
            // While blocked, the key still records Off, but status, bus and events stay at Drive.
            Assert.Equal(IgnitionState.Drive, ignition.Status);
            Assert.Equal(0, Scene.Bus(vehicleBase));
            Assert.Equal(new[] { IgnitionState.Ignite, IgnitionState.Drive }, heard);
        }
    }
}
