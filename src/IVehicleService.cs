/*
 * Spawn events and a ready subscription, as VehicleContainer provides them.
 */
using System;

namespace VehicleDynamics
{
    public interface IVehicleService
    {
        event Action OnStartSpawn;

        event Action OnCompletedSpawn;

        void SubscribeVehicleReady(Action onVehicleReady);
    }
}
