/*
 * Works out ignition status each frame from the ignition switch, handbrake, gearbox neutral and
 * transfer-box low range, for a vehicle powered through a dashboard switch and two batteries.
 * Outside code sets the power and ignition switches through the properties. OnUpdate polls brakes,
 * gearbox and transfer box, evaluates GetIgnitionState, writes the result to the input data bus,
 * and raises OnStatusChanged when it changes. A direct drop from Ignite to Off lights every panel
 * lamp for five seconds. InjectDependencies must run before updates, since every poll and bus
 * write uses what it caches.
 */
using System;
using System.Collections;
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;
using VehiclePhysics;

namespace VehicleDynamics
{
    public class MilitaryRG31IgnitionControllerComponent : BaseVehicleComponent, IIgnitionController
    {
      #region Dependencies
      
      private IVehicleBrakes _brakes;
      
      private Vehicle _vehicle;
      
      private IGearbox _gearbox;
      
      private ILowGears _transferbox;
      #endregion 

      #region Ignition Inputs
      
      [Header("Ignition Inputs")]
      
      [SerializeField]private bool _handBrakeEngaged;
      
      [SerializeField]private bool _neutralEngaged;
      
      [SerializeField]private bool _dashboardEnabled;

      [SerializeField]private bool _battery1Enabled;

      [SerializeField]private bool _battery2Enabled;
      
      [SerializeField]private bool _ignition;
      
      [SerializeField]private bool _transferboxLowEnabled;

      private bool _auxIgnitionSignal;

      #endregion
      
      #region Ignition Status

      [Header("Ignition Status")]
      
      [SerializeField]private string _currentStatus;

      private VehicleBase _vehiclebase;
      
      public event Action<IgnitionState> OnStatusChanged;

      public IgnitionState Status { get; private set; }

      public IgnitionState KeyStatus { get; private set; }

      private bool _isblocked;

      public bool IsBlocked => _isblocked;

      #endregion

      #region Vehicle Panel Lights
      
      [Header("Vehicle Panel Lights")]
      [SerializeField]private bool _absLight;

      [SerializeField]private bool _solenLight;

      [SerializeField]private bool _batteryChargeLight;
      
      [SerializeField]private bool _lowOilPressureLight;

      [SerializeField]private bool _transmissionModLight;

      [SerializeField]private bool _engineRedLight;

      [SerializeField]private bool _engineYellowLight;
      
      #endregion
      
      #region Getter Setters

      public bool HandBrakeEngaged
      {
        get
        {
          return _handBrakeEngaged;
        }
      }
      
      public bool NeutralEngaged
      {
        get
        {
          return _neutralEngaged;
        }
      }

      public bool DashboardEnabled
      {
        get
        {
          return _dashboardEnabled;
        }
        set
        {
          _dashboardEnabled = value;
        }
      }
        
      public bool Battery1Enabled
      {
        get
        {
          return _battery1Enabled;
        }
        set
        {
          _battery1Enabled = value;
        }
      }

      public bool Battery2Enabled
      {
        get
        {
          return _battery2Enabled;
        }
        set
        {
          _battery2Enabled = value;
        }
      }

      public bool Ignition
      {
        get
        {
          return _ignition;
        }
        set
        {
          _ignition = value;
        }
      }

      public bool Transferbox
      {
        get
        {
          return _transferboxLowEnabled;
        }
        set
        {
          _transferboxLowEnabled = value;
        }
      }

      public bool SolenLight
      {
        get
        {
          return _solenLight;
        }
      }

      public bool BatteryChargeLight
      {
        get
        {
          return _batteryChargeLight;
        }
      }

      public bool LowOilPressureLight
      {
        get
        {
          return _lowOilPressureLight;
        }
      }

      public bool TransmissionModLight
      {
        get
        {
          return _transmissionModLight;
        }
      }

      public bool EngineRedLight
      {
        get
        {
          return _engineRedLight;
        }
      }

      public bool EngineYellowLight
      {
        get
        {
          return _engineYellowLight;
        }
      }

      #endregion
      
      #region Life Cycle Methods

      public override void Init()
      {
        base.Init();
        Status = IgnitionState.Off;
      }

      public override void InjectDependencies(IContainer container)
      {
        base.InjectDependencies(container);
        _brakes = container.GetVehicleComponent<IVehicleBrakes>();
        _vehicle = container.GetVehicleComponent<Vehicle>();
        _gearbox = container.GetVehicleComponent<IGearbox>();
        _transferbox = container.GetVehicleComponent<ILowGears>();
        _vehiclebase = _vehicle.VehicleBase;
        
        // Brakes fall back to the vehicle's interior component when the container has none.
        if( _brakes==null) _brakes = _vehicle.GetInteriorComponent<IVehicleBrakes>();
      }

      public override void OnStartSpawn()
      {
        Status = IgnitionState.Off;
        KeyStatus = IgnitionState.Off;
        // Spawn writes and announces Off whatever the previous status was.
        SetBus(Status);
        OnStatusChanged?.Invoke(Status);
      }
      
      public override void OnUpdate()
      {
        base.OnUpdate();
        IgnitionState previousStatus = Status;
        
        // if the ignition is blocked then the ignition status is not updated
        if (_isblocked)
        {
          return;
        }

        // All three inputs are overwritten each unblocked frame. A value set through Transferbox
        // or the inspector lasts only until the next update.
        _handBrakeEngaged = _brakes.HandBrakeEngaged;
        _neutralEngaged = _gearbox.GetAutomaticMode() == GearboxAutomaticGear.N;
        _transferboxLowEnabled = _transferbox.LowGearsEngaged;
        
        Status = GetIgnitionState();
        
        if (Status != previousStatus)
        {
          // The bus is written only when Status changes.
          SetBus(Status);
        }
        
        _currentStatus = Status.ToString();
        
        
        if (previousStatus != Status)
        {
          OnStatusChanged?.Invoke(Status);

          // Only a direct Ignite to Off change starts the lamp sequence, for example cutting a
          // battery while in Ignite. Ignite to Drive, or Drive to Off, does not start it.
          if (previousStatus == IgnitionState.Ignite && Status == IgnitionState.Off)
          {
            ActivateLedSignals();
          }
        }
      }

      #endregion
      
      public void SetBlocked(bool isBlocked)
      {
        // While set, OnUpdate returns before polling, so Status and the polled flags stay frozen
        // and no lamp sequence can start.
        _isblocked = isBlocked;
      }

      public void SetKeyStatus(IgnitionState newStatus)
      {
      }

      private void ActivateLedSignals()
      {
        // Starting again while a run is in progress overlaps the runs. The earlier run's clearing
        // step turns the lamps off before the later run's five seconds end.
        StartCoroutine(ActivateLeds());
      }
      
      /// <summary>
      /// Every lamp is on for five seconds, then all are cleared together.
      /// </summary>
      private IEnumerator ActivateLeds()
      {
        _absLight = true;

        _solenLight = true;

        _batteryChargeLight = true;
        
        _lowOilPressureLight = true;

        _transmissionModLight = true;

        _engineRedLight = true;

        _engineYellowLight = true;

        yield return new WaitForSeconds(5f);

        _absLight = false;

        _solenLight = false;

        _batteryChargeLight = false;
        
        _lowOilPressureLight = false;

        _transmissionModLight = false;

        _engineRedLight = false;

        _engineYellowLight = false;
      }
      
      private void SetBus(IgnitionState newStatus)
      {
        _vehiclebase.data.Set(Channel.Input, (int)CodeInput.Pedals_States6, (int)newStatus);
      }
      
      /// <summary>
      /// Example: with dashboard, both batteries and the ignition switch on, handbrake engaged and
      /// gear N, a transfer box in high range gives Drive. Engaging low range gives Ignite. If any
      /// power source is off, the result is Off whatever the rest.
      /// </summary>
      private IgnitionState GetIgnitionState()
      {
        if (!DashboardEnabled || !Battery1Enabled || !Battery2Enabled)
        {
          return IgnitionState.Off;
        }
        
        if (!_ignition)
        {
          return IgnitionState.Drive;
        }
        if (IgnitionAuxConditions())
        {
          return IgnitionState.Ignite;
        }

        return IgnitionState.Drive;
      }

      private bool IgnitionAuxConditions()
      {
        // All three must hold, and no panel sequence takes part here.
        return HandBrakeEngaged && NeutralEngaged && _transferboxLowEnabled;
      }
    }    
}
