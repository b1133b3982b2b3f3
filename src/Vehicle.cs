/*
 * Holds the physics VehicleBase and a list of interior parts that can be fetched by type. In the
 * container's InitWithDependencies pass, it hands each reliant interior part the vehicle and its
 * VehicleBase. Interior parts get no life-cycle calls from the container unless they are also
 * passed to it as parts.
 */
using System.Collections.Generic;
using VehicleDynamics.ComponentBasedModel;
using VehiclePhysics;

namespace VehicleDynamics
{
    public class Vehicle : BaseVehicleComponent
    {
        private readonly List<object> interiorComponents;

        public Vehicle(VehicleBase vehicleBase, params object[] interiorComponents)
        {
            VehicleBase = vehicleBase;
            this.interiorComponents = new List<object>(interiorComponents);
        }

        public VehicleBase VehicleBase { get; }

        /// <summary>
        /// Returns the first interior part assignable to T, or default when none matches.
        /// </summary>
        public T GetInteriorComponent<T>()
        {
            foreach (var component in interiorComponents)
            {
                if (component is T found)
                {
                    return found;
                }
            }

            return default;
        }

        public override void InitWithDependencies()
        {
            // Every part is initialised by now, so the interior parts may use the vehicle.
            foreach (var component in interiorComponents)
            {
                (component as IVehicleReliant)?.SetVehicle(this);
                (component as IVehiclePhysicsReliant)?.SetVehiclePhysics(VehicleBase);
            }
        }
    }
}
