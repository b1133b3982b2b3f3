/*
 * Keeps every part passed to it, in order, and runs the life cycle of those that are
 * BaseVehicleComponents. Init makes three full passes over the components: Init, then
 * InjectDependencies with this container, then InitWithDependencies. Each component therefore
 * finishes one pass before any component starts the next. Init then marks the vehicle ready, fires
 * the queued ready callbacks once and lets Update reach the parts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    /// <summary>
    /// Holds the vehicle's parts and runs the components' life cycle; it tells when the vehicle is
    /// ready and brackets each spawn.
    /// </summary>
    public class VehicleContainer : MonoBehaviour, IContainer, IVehicleService
    {
        private readonly List<object> parts;

        private readonly List<BaseVehicleComponent> components = new List<BaseVehicleComponent>();

        private Action onVehicleReady;

        private bool isReady;

        public event Action OnStartSpawn;

        public event Action OnCompletedSpawn;

        public VehicleContainer(params object[] parts)
        {
            this.parts = new List<object>(parts);
            foreach (var part in parts)
            {
                if (part is BaseVehicleComponent component)
                {
                    components.Add(component);
                }
            }
        }

        /// <summary>
        /// Scans the parts in construction order; the first one assignable to T wins, and default
        /// (null for reference types) comes back when none matches.
        /// </summary>
        public T GetVehicleComponent<T>()
        {
            foreach (var part in parts)
            {
                if (part is T found)
                {
                    return found;
                }
            }

            return default;
        }

        public void SubscribeVehicleReady(Action onVehicleReady)
        {
            if (isReady)
            {
                // Once the vehicle is ready, the callback runs at once and is not kept.
                onVehicleReady();
                return;
            }

            this.onVehicleReady += onVehicleReady;
        }

        public void Init()
        {
            components.ForEach(component => component.Init());
            components.ForEach(component => component.InjectDependencies(this));
            components.ForEach(component => component.InitWithDependencies());
            isReady = true;
            onVehicleReady?.Invoke();
            // Cleared so that a second Init does not fire the same callbacks again.
            onVehicleReady = null;
        }

        private void Update()
        {
            // Parts are updated only once they are initialised.
            if (!isReady)
            {
                return;
            }

            foreach (var part in parts)
            {
                (part as BaseVehicleComponent)?.OnUpdate();
                (part as PowerTrain)?.OnUpdate();
            }
        }

        public void StartSpawn()
        {
            // Listeners hear that the spawn has started before any component's OnStartSpawn runs.
            OnStartSpawn?.Invoke();
            components.ForEach(component => component.OnStartSpawn());
        }

        public void CompleteSpawn()
        {
            OnCompletedSpawn?.Invoke();
        }

        public void RefreshDependencies()
        {
            components.ForEach(component => component.RefreshDependencies());
        }

        public void Shutdown()
        {
            components.ForEach(component => component.Shutdown());
        }
    }
}
