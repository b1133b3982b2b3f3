/*
 * Keeps Status derived from the key position and a block flag, copies it to the vehicle's input
 * data bus, and raises OnStatusChanged only on a real change. SetVehicle must run first, because
 * it caches the data bus and engine, sets the RPM threshold and resets to Off. SetKeyStatus and
 * SetBlocked both lead into UpdateStatus, which applies the rule again each time.
 */
using VehiclePhysics;

namespace VehicleDynamics
{
    public class IgnitionController : IIgnitionController, IVehicleReliant, IInternalObjectReliant
    {
        public IgnitionState Status { get; private set; }
        public IgnitionState KeyStatus { get; private set; }
        private VehicleBase vehicleBase;
        private float rpmThreshold;
        private IEngine engine;
        public bool IsBlocked { get; private set; }

        public event System.Action<IgnitionState> OnStatusChanged;

        public void SetBlocked(bool isBlocked)
        {
            if (IsBlocked == isBlocked) return;
            IsBlocked = isBlocked;
            // Blocking also cuts fuel to the engine. With PowerTrain as the engine, hasFuel turns
            // false and the engine stops on its next update.
            engine.BlockFuelFlow(IsBlocked);
            UpdateStatus();
        }
        
        public void SetKeyStatus(IgnitionState newKeyStatus)
        {
            if(KeyStatus != newKeyStatus){
                KeyStatus = newKeyStatus;
                UpdateStatus();
            }
        }

        private void UpdateStatus()
        {
            IgnitionState previousStatus = Status;
            
            // Blocked rule: an engine above the threshold gives Off, key Ignite becomes Drive, and
            // other keys pass through. With a threshold of 400 and the engine at 600 RPM, any key
            // gives Off.
            if (!IsBlocked)
            {
                Status = KeyStatus;
            } else if (engine.Rpm() > rpmThreshold)
            {
                Status = IgnitionState.Off;
            } else if (KeyStatus == IgnitionState.Ignite)
            {
                Status = IgnitionState.Drive;
            } else
            {
                Status = KeyStatus;
            }
            
            // The bus is written on every evaluation, whether or not Status changed.
            SetBus(Status);
            
            if (previousStatus != Status)
            {
                OnStatusChanged?.Invoke(Status);
            }
        }

        private void SetBus(IgnitionState newStatus)
        {
            vehicleBase.data.Set(Channel.Input, (int)CodeInput.Pedals_States6, (int) newStatus);
        }

        public void SetVehicle(Vehicle v)
        {
            vehicleBase = v.VehicleBase;
            engine = v.GetInteriorComponent<IEngine>() ;
            IsBlocked = false;
            rpmThreshold = engine.MinRpm * 0.5f;
            KeyStatus = IgnitionState.Off;
            Status = KeyStatus;
            SetBus(KeyStatus);
            // Reads back the bus slot that SetBus has just filled.
            GetInternalObject();
        }

        public void GetInternalObject()
        {
            var ignitionStatus = vehicleBase.data.Get(Channel.Input, (int) CodeInput.Pedals_States6);
            // Overwrites Status without raising OnStatusChanged and leaves KeyStatus alone.
            Status = (IgnitionState) ignitionStatus;
        }
    }
}
