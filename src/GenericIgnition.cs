/*
 * Turns a key position into an ignition status and looks at the engine only while ignition is
 * blocked. InjectDependencies must run before SetKeyStatus, because it gets the engine and sets
 * the RPM threshold. OnStartSpawn resets both states to Off and raises the event. SetBlocked only
 * stores the flag, so a new block takes effect on the next key change.
 */
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;

namespace VehicleDynamics
{
    public class GenericIgnition : BaseVehicleComponent, IIgnitionController
    {
        public IgnitionState Status { get; private set; }
        public IgnitionState KeyStatus { get; private set; }
        public event System.Action<IgnitionState> OnStatusChanged;
        private float rpmThreshold;
        private IEngine _engine;
        
        public override void InjectDependencies(IContainer container)
        {
            _engine = container.GetVehicleComponent<IEngine>();
            // The threshold is half the engine's minimum RPM: a MinRpm of 800 gives 400.
            rpmThreshold = _engine.MinRpm * 0.5f;
        }

        public void SetKeyStatus(IgnitionState newStatus)
        {
            if (newStatus == KeyStatus)
            {
                return;
            }

            KeyStatus = newStatus;
            
            // While blocked, an engine above the threshold forces Off and Ignite is held at Drive.
            // Off and Drive pass through unchanged.
            if (!IsBlocked)
            {
                Status = KeyStatus;
            } else if (_engine.Rpm() > rpmThreshold)
            {
                Status = IgnitionState.Off;
            } else if (KeyStatus == IgnitionState.Ignite)
            {
                Status = IgnitionState.Drive;
            } else
            {
                Status = KeyStatus;
            }
            
            // Raised on every accepted key change, even when Status ends up the same.
            OnStatusChanged?.Invoke(Status);
        }
        public override void OnStartSpawn()
        {
            Status = IgnitionState.Off;
            KeyStatus = IgnitionState.Off;
            OnStatusChanged?.Invoke(KeyStatus);
        }
        public bool IsBlocked {get; private set;}

        public void SetBlocked(bool isBlocked)
        {
            IsBlocked = isBlocked;
        }
    }
}
