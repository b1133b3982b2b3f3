/*
 * Works out ignition status each frame from dashboard and TGC switches, an ignition switch, the
 * handbrake, gearbox neutral and two timed panel-light sequences, instead of from a key position.
 * Outside code sets the switch flags through the properties. OnUpdate polls brakes and gearbox,
 * evaluates GetIgnitionState, writes the result to the input data bus, and raises OnStatusChanged
 * only on a change. The heater and blink-code sequences hold their flags for four seconds, and
 * Ignite cannot be reached meanwhile. InjectDependencies must run before OnUpdate or OnStartSpawn,
 * since both use the cached brakes, gearbox and data bus.
 */
using System;
using System.Collections;
using UnityEngine;
using VehicleDynamics.ComponentBasedModel;
using VehiclePhysics;

namespace VehicleDynamics
{
  public class MilitaryLMVIgnitionControllerComponent : BaseVehicleComponent, IIgnitionController
  {
      public Rect windowPosition;

      private IVehicleBrakes _brakes;

      private Vehicle _vehicle;

      private IGearbox _gearbox;

      private bool _auxIgnitionSignal;

      private VehicleBase _vehiclebase;

      private bool _isblocked;

      private Coroutine _heatersCoroutine;

      private Coroutine _blinkCodeCoroutine;

      #region Ignition Inputs

      [Header("Ignition Inputs")]
      [SerializeField]private bool _isHandBrakeEngaged;
      
      [SerializeField]private bool _neutralEngaged;
      
      [SerializeField]private bool _dashboardEnabled;
      
      [SerializeField]private bool _tgcEnabled;
      
      [SerializeField]private bool _ignition;
      
      #endregion

      #region Vehicle Panel Lights

      [Header("Vehicle Panel Lights")]
      
      [SerializeField]private bool _heatersBlinking;

      [SerializeField]private bool _blinkCodeEnabled;
      
      #endregion
      
      #region Ignition Status

      [Header("Ignition Status")]
      [SerializeField]private string _currentStatus;
      
      [SerializeField]private bool _showGUI;
      
      [SerializeField] private int _windowindex = 10;

      public event Action<IgnitionState> OnStatusChanged;

      public IgnitionState Status { get; private set; }

      public IgnitionState KeyStatus { get; private set; }

      public bool IsBlocked => _isblocked;

      #endregion
      
      #region Getter Setters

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
      
      public bool TgcEnabled
      {
        get
        {
          return _tgcEnabled;
        }
        set
        {
          _tgcEnabled = value;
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

      public bool BlinkCodeEnabled
      {
        get { return _blinkCodeEnabled; }
      }

      public bool HeatersBlinking
      {
        get { return _heatersBlinking; }
      }
      
      public bool IsHandBrakeEngaged
      {
        get { return _isHandBrakeEngaged; }
      }
      public bool NeutralEngaged
      {
        get { return _neutralEngaged; }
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
        _vehiclebase = _vehicle.VehicleBase;
        
        // Falls back to the vehicle's interior component when the container has no brakes.
        if( _brakes==null) _brakes = _vehicle.GetInteriorComponent<IVehicleBrakes>();
      }

      public override void OnStartSpawn()
      {
        Status = IgnitionState.Off;
        KeyStatus = IgnitionState.Off;
        // Spawn always writes and announces Off, even if Status was already Off.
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

        // Polled every unblocked frame, so status follows handbrake and gear changes without any
        // call.
        _isHandBrakeEngaged = _brakes.HandBrakeEngaged;
        _neutralEngaged = _gearbox.GetAutomaticMode() == GearboxAutomaticGear.N;
        
        Status = GetIgnitionState();
        
        if (Status != previousStatus)
        {
          // The bus is written only when Status changes.
          SetBus(Status);
        }
        
        // Serialized text copy of Status.
        _currentStatus = Status.ToString();

        if (previousStatus != Status)
        {
          OnStatusChanged?.Invoke(Status);
        }
        
      }

      #endregion
      
     public void SetBlocked(bool isBlocked)
      {
        // While set, OnUpdate returns early, so Status and the polled flags stay frozen.
        _isblocked = isBlocked;
      }

      public void SetKeyStatus(IgnitionState newStatus)
      {
      }
      
      public void ActivateHeaters()
      {
        // Each call starts a new coroutine and keeps only its handle, so DeactivateHeaters stops
        // only the latest one.
        _heatersCoroutine = StartCoroutine(ActivateHeatersLights());
      }
      
      public void ActivateBlinkCode()
      {
       _blinkCodeCoroutine = StartCoroutine(ActivateBlinkCodeLights());
      }

      private void SetBus(IgnitionState newStatus)
      {
        _vehiclebase.data.Set(Channel.Input, (int)CodeInput.Pedals_States6, (int)newStatus);
      }

      /// <summary>
      /// Power is checked first, then the switch, then the extra conditions. For example, with
      /// dashboard, TGC and ignition on and the handbrake engaged, gear D gives Drive and shifting
      /// to N gives Ignite.
      /// </summary>
      private IgnitionState GetIgnitionState()
      {
        if (!DashboardEnabled || !TgcEnabled)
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
       return _isHandBrakeEngaged && _neutralEngaged && 
              !_blinkCodeEnabled && !_heatersBlinking;
      }
      
      private IEnumerator ActivateHeatersLights()
      {
        // While this flag is true, IgnitionAuxConditions fails. Ignite can return on the first
        // update after it clears, if the other conditions still hold.
        _heatersBlinking = true;
        yield return new WaitForSeconds(4f);
        _heatersBlinking = false;
      }
    
      private IEnumerator ActivateBlinkCodeLights()
      {
        _blinkCodeEnabled = true;
        yield return new WaitForSeconds(4f);
        _blinkCodeEnabled = false;
      }
      
      public void DeactivateHeaters()
      {
        // The flag is cleared before stopping, so the block ends at once even when no coroutine is
        // running.
        _heatersBlinking = false;
        if (_heatersCoroutine != null) StopCoroutine(_heatersCoroutine);
      }
      
      public void DeactivateBlinkCode()
      {
        _blinkCodeEnabled = false;
        if (_blinkCodeCoroutine != null) StopCoroutine(_blinkCodeCoroutine);
      }
      
    }
}
