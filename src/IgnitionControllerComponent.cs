/*
 * Fits IgnitionController into the component life cycle by owning one instance and passing every
 * call and property through to it. Init creates the controller and hooks its event.
 * InjectDependencies fetches the Vehicle, and InitWithDependencies hands it over. This order
 * matters, because the controller's engine and data bus stay empty until SetVehicle runs. Shutdown
 * unhooks the forwarded event.
 */
using System;
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;

namespace VehicleDynamics
{
    public class IgnitionControllerComponent : BaseVehicleComponent, IIgnitionController, IVehicleReliant, IInternalObjectReliant
    {
        [SerializeField]
        private IgnitionController ignitionController;
        
        private Vehicle vehicle;
        public IgnitionState Status => ignitionController.Status;

        public IgnitionState KeyStatus => ignitionController.KeyStatus;

        public bool IsBlocked => ignitionController.IsBlocked;
        
        public event Action<IgnitionState> OnStatusChanged;

        public override void Init()
        {
            // Replaces any serialized instance with a new one, so inspector values for it are lost
            // here.
            ignitionController = new IgnitionController();
            ignitionController.OnStatusChanged += ForwardStatusChanged;
        }

        public override void InjectDependencies(IContainer container)
        {
            vehicle = container.GetVehicleComponent<Vehicle>();
        }

        public override void InitWithDependencies()
        {
            ignitionController.SetVehicle(vehicle);
        }

        public override void RefreshDependencies()
        {
            // Re-reads Status from the vehicle data bus without raising an event.
            GetInternalObject();
        }

        public void SetKeyStatus(IgnitionState newStatus)
        {
            ignitionController.SetKeyStatus(newStatus);
        }

        public void SetBlocked(bool isBlocked)
        {
            ignitionController.SetBlocked(isBlocked);
        }

        public void SetVehicle(Vehicle vehicle)
        {
            ignitionController.SetVehicle(vehicle);
        }

        public void GetInternalObject()
        {
            ignitionController.GetInternalObject();
        }
        
        public override void Shutdown()
        {
            if (ignitionController != null)
            {
                ignitionController.OnStatusChanged -= ForwardStatusChanged;
            }
        }

        private void ForwardStatusChanged(IgnitionState status)
        {
            OnStatusChanged?.Invoke(status);
        }
    }
}
