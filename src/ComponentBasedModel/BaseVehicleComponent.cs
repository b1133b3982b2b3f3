/*
 * Base for vehicle parts with only empty virtual hooks; VehicleContainer calls Init,
 * InjectDependencies and InitWithDependencies in that order, then OnUpdate each frame once ready.
 */
using UnityEngine;

namespace VehicleDynamics.ComponentBasedModel
{
    public abstract class BaseVehicleComponent : MonoBehaviour
    {
        public virtual void Init()
        {
        }

        public virtual void InjectDependencies(IContainer container)
        {
        }

        public virtual void InitWithDependencies()
        {
        }

        public virtual void RefreshDependencies()
        {
        }

        public virtual void OnStartSpawn()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void Shutdown()
        {
        }
    }
}
