using System.Collections.Generic;
using UnityEngine;
using VehiclePhysics;

// The engine's clock and its live behaviours are shared, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VehicleDynamics.Tests
{
    public static class Scene
    {
        // Gear 0 is neutral, gear 1 has ratio 2; both give 1000 Nm at any rpm.
        public static PowerTrain NewPowerTrain()
        {
            var flat = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(2f, 1f));
            return new PowerTrain
            {
                GearsRatios = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 2f)),
                TorqueCurves = new List<AnimationCurve> { flat, flat }
            };
        }

        public static int Bus(VehicleBase vehicleBase)
        {
            return vehicleBase.data.Get(Channel.Input, (int)CodeInput.Pedals_States6);
        }
    }
}
