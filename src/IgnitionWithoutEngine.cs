/*
 * Runs ignition from the key position alone through a three-state machine, without checking engine
 * RPM. SetVehicle must come first, because it caches the data bus, resets the key to Off and
 * writes it out. Each key change moves the machine on, writes the key to the bus with an offset,
 * and raises OnStatusChanged only if the machine's value moved. While blocked, key changes are
 * only stored, and neither the machine nor the bus follows them.
 */
using VehiclePhysics;

namespace VehicleDynamics
{
    public class IgnitionWithoutEngine : IIgnitionController, IVehicleReliant
    {
        private IgnitionStateMachine ignitionStateMachine;
        private IgnitionState keyStatus;
        private VehicleBase vehicleBase;
        private float rpmThreshold;
        private IEngine engine;

        public event System.Action<IgnitionState> OnStatusChanged;
        
        public IgnitionWithoutEngine()
        {
            ignitionStateMachine = new IgnitionStateMachine();
        }
        
        public IgnitionState Status => ignitionStateMachine.CurrentValue;
        
        public IgnitionState KeyStatus => keyStatus;

        public void SetKeyStatus(IgnitionState newStatus)
        {
            // Captured before any change, so the event fires only when the machine's state really
            // changes.
            IgnitionState previousStatus = Status;
            
            if(newStatus != keyStatus){
                keyStatus = newStatus;
                
                // This return also skips the event. The stored key is not applied again when the
                // block is lifted.
                if(isBlocked) return;

                ignitionStateMachine.NextState(keyStatus);
                
                SetBus(keyStatus);
            }

            if (previousStatus != Status)
            {
                OnStatusChanged?.Invoke(Status);
            }
        }

        
        private void SetBus(IgnitionState newStatus)
        {
            var newState = Status2DataBus(newStatus);
            vehicleBase.data.Set(Channel.Input, (int)CodeInput.Pedals_States6, newState);
        }
        
        public int Status2DataBus(IgnitionState state)
        {
            // Lowers the enum's integer by one, so a state whose value is 2 is written as 1. The
            // other ignition controllers write the raw value.
            return (int)state-1;
        }
        
        public void SetVehicle(Vehicle vehicle)
        {
            vehicleBase = vehicle.VehicleBase;
            // Key and bus are reset, but the state machine keeps its current state.
            isBlocked= false;
            keyStatus = IgnitionState.Off;
            SetBus(KeyStatus);
        }

        private bool isBlocked;

        public bool IsBlocked => isBlocked;

        public void SetBlocked(bool isBlocked)
        {
            this.isBlocked = isBlocked;
        }

        /// <summary>
        /// Each state has a transition to each of the other two, keyed by the target state itself,
        /// so any key change can be followed directly.
        /// </summary>
        public class IgnitionStateMachine : WrapperStateMachine<IgnitionState, IgnitionState>
        {
            protected override void CreateStatesAndTransitions()
            {
                WrapperState<IgnitionState, IgnitionState> OFF = new WrapperState<IgnitionState, IgnitionState>(IgnitionState.Off);
                WrapperState<IgnitionState, IgnitionState> DRIVE = new WrapperState<IgnitionState, IgnitionState>(IgnitionState.Drive); 
                WrapperState<IgnitionState, IgnitionState> IGNITE = new WrapperState<IgnitionState, IgnitionState>(IgnitionState.Ignite);
                OFF.AddTransition(IgnitionState.Drive, DRIVE);
                OFF.AddTransition(IgnitionState.Ignite, IGNITE);
                DRIVE.AddTransition(IgnitionState.Ignite, IGNITE);
                DRIVE.AddTransition(IgnitionState.Off, OFF);
                IGNITE.AddTransition(IgnitionState.Off, OFF);
                IGNITE.AddTransition(IgnitionState.Drive, DRIVE);

                AddState(OFF);
                AddState(DRIVE);
                AddState(IGNITE);       
            }
            
            protected override void SetInitialCurrentState()
            {
                // OFF is added first, so the machine starts in Off.
                SetCurrentState(states[0]);
            }
        }
    }
}
