/*
 * Builds a two-axle car on a 10 degree slope, puts its power train, inclinometer and ignition
 * component into a container, then turns the key to Drive, Ignite and Drive again, stepping three
 * frames after each and printing the readings. The inclinometer is handed the container through
 * its Inject-marked methods before container.Init runs the component passes and marks the vehicle
 * ready. Only after that can the container's Update, called by each Time.Step, reach the parts.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;
using VehiclePhysics;
using Zenject;

namespace VehicleDynamics.Example
{
    // The host's part: builds the vehicle as a scene would, injects as Zenject would and steps the
    // engine's frames.
    public static class Program
    {
        public static void Main()
        {
            // Two axles 3 m apart on a 10 degree slope, the front axle uphill.
            var vehicleBase = new VehicleBase(2, VehicleBase.WheelPos.Left, VehicleBase.WheelPos.Right);
            // Height of the front contacts: 3 × tan 10° ≈ 0.529 m over the 3 m between axles.
            float rise = 3f * Mathf.Tan(10f * Mathf.Deg2Rad);
            for (int axle = 0; axle < 2; axle++)
            {
                foreach (var side in new[] { VehicleBase.WheelPos.Left, VehicleBase.WheelPos.Right })
                {
                    float x = side == VehicleBase.WheelPos.Left ? -0.8f : 0.8f;
                    // GetWheelIndex gives axle × 3 + side, so Left and Right fill slots 1, 2, 4
                    // and 5; axle 0 sits at z = 1.5 and is the raised one.
                    vehicleBase.wheelState[vehicleBase.GetWheelIndex(axle, side)].hit.point = axle == 0 ? new Vector3(x, rise, 1.5f) : new Vector3(x, 0f, -1.5f);
                }
            }

            var powerTrain = new PowerTrain
            {
                GearsRatios = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 2.66f)),
                TorqueCurves = new List<AnimationCurve> { new AnimationCurve(new Keyframe(0f, 0.8f), new Keyframe(1.6f, 1.2f)) }
            };
            var inclinometer = new InclinometerController();
            var vehicle = new Vehicle(vehicleBase, powerTrain, inclinometer);
            var ignition = new IgnitionControllerComponent();
            var container = new VehicleContainer(vehicle, powerTrain, ignition);

            foreach (var method in typeof(InclinometerController).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.IsDefined(typeof(InjectAttribute)))
                {
                    method.Invoke(inclinometer, new object[] { container });
                }
            }

            inclinometer.ApplyParsedSettings(true);
            container.Init();

            // The ignition wiring of the vehicle's electrics: Drive powers the engine, Ignite cranks it.
            ignition.OnStatusChanged += status =>
            {
                // Off clears both flags, Drive sets only IgnitionEnabled, and Ignite sets both.
                powerTrain.IgnitionEnabled = status != IgnitionState.Off;
                powerTrain.IgnitionCmd = status == IgnitionState.Ignite;
            };

            foreach (var key in new[] { IgnitionState.Drive, IgnitionState.Ignite, IgnitionState.Drive })
            {
                ignition.SetKeyStatus(key);
                for (int frame = 0; frame < 3; frame++)
                {
                    Time.Step(0.02f);
                }

                int bus = vehicleBase.data.Get(Channel.Input, (int)CodeInput.Pedals_States6);
                Console.WriteLine($"key {key}: status {ignition.Status}, bus {bus}, rpm {powerTrain.Rpm()}, running {powerTrain.IsRunning}, slope {inclinometer.Slope:F1}, grade {inclinometer.Grade:F1}");
            }
        }
    }
}
