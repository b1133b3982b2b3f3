/*
 * A simple engine and transmission model advanced by OnUpdate. Each update decides whether the
 * engine runs, looks up maximum torque and gear ratio for the current gear, derives engine RPM
 * from wheel speed, clutch and throttle, and produces output torque. Gear, Throttle,
 * ClutchEngaged, OutputRpm, IgnitionEnabled and IgnitionCmd are plain fields written from outside
 * before each update. BlockFuelFlow and SetFuelRatio control the fuel condition that keeps the
 * engine running.
 */
using System.Collections.Generic;
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
	[System.Serializable]
	public class PowerTrain : IEngine {

		#region Configuration
		[Header("Configuration")]
		public AnimationCurve GearsRatios;
		public List<AnimationCurve> TorqueCurves;
		public float GearRatio = 2.66f;
		public float TransmissionEfficiency = 1f;
		public float MaxRPM = 1600;
		public float IdleRPM = 300;
		public float nominalRPM = 2700;
		public float nominalFuelConsumption = 0.94f;		// In litres/hour
		[Tooltip("Multiplies the normalized RPMs as a measure of normalized engine vibration")]
		[SerializeField] private float vibrationRPMFactor = 1;
		public double internalLossTorque = 500;
		[Tooltip("Powertrain enabled gets throttle input and provides output torque")]
		public bool PowerTrainEnabled=true;
		#endregion

		#region Input
		[SerializeField]
		public bool IgnitionCmd;
		#endregion

		#region Internal model

		public float engineTemperature = 90;
		public float refrigerantTemperature = 90;
		public float FuelRatio = 1;
		public int isEngaged = 1;
		#endregion

		#region FMU variables
		
		public bool IgnitionEnabled;
		private bool EngineRunning;
		public bool IsRunning { get { return EngineRunning; } }
		public float MinRpm { get { return IdleRPM; } }
		public float Rpm() { return EngineRpm; }

		[Header("Inputs")]
		public int gear;
		[Range(0, 1)]
		public float Throttle;
		
		[Tooltip("0 = no power transmission between engine and wheels (clutch pedal pushed)")]
		public float ClutchEngaged;
		#endregion

		#region FMU parameters
		[Header("Outputs")]
		public float EngineRpm;
		public float EngineTorque;
		public float MaxTorque;
		public float OutputTorque;

		[Header("Managed inputs")]
		public float OutputRpm;
		public float normalizedVibration { get { return IsRunning ? vibrationRPMFactor * normalizedRPM : 0; } }
		#endregion

		/// <summary>
		/// Also requires ignition, so turning ignition off stops a running engine on the next
		/// update.
		/// </summary>
		private bool hasFuel { get { return !FuelBlocked && FuelRatio>0 && PowerTrainEnabled && IgnitionEnabled; } }

		/// <summary>
		/// For example, 800 RPM with MaxRPM 1600 gives 0.5.
		/// </summary>
		private float normalizedRPM { get { return  EngineRpm / MaxRPM; } }

		public bool FuelBlocked;
		public float rpmFromWheels;
		public float rpmFromThrottle;

		public void OnUpdate()
		{
			// Starter simulation
			if (!EngineRunning && IgnitionEnabled && IgnitionCmd && hasFuel)
				EngineRunning = true;
			// Blockage: if ignition is shut down, engine stops
			if (EngineRunning)
				if (!IgnitionEnabled || !hasFuel)
					EngineRunning = false;

			// Gear indexes the torque curve list. A gear outside the list gives zero torque and
			// leaves GearRatio at its previous value.
			if (gear >= 0 && gear < TorqueCurves.Count)
			{
				// Interpolate torque from the given curves
				MaxTorque = TorqueCurves[gear].Evaluate(EngineRpm /1000) * 1000; // [Nm] for gearbox output shaft
				GearRatio = GearsRatios.Evaluate(gear);
			}
			else
			{
				MaxTorque = 0;
			}

			// A ratio within ±0.1 counts as neutral and forces the clutch open. No wheel speed
			// then reaches the engine and no torque leaves it.
			if (GearRatio <= 0.1 && GearRatio >= -0.1)
			{
				isEngaged = 0;
				ClutchEngaged = 0;
			}
			else
			{
				isEngaged = 1;
			}
			
			// RPM lost in the slippy clutch
			rpmFromWheels = Mathf.Abs(OutputRpm * GearRatio) * TransmissionEfficiency * ClutchEngaged;
			if (EngineRunning)
			{
				rpmFromThrottle = Throttle * MaxRPM;
				// Wheel-driven RPM plus throttle RPM weighted by clutch slip, held between idle
				// and max. With defaults, OutputRpm 500, ratio 2.66 and clutch 1 give 1330. With
				// clutch 0 and throttle 0.5, the result is 0.5 × 1600 = 800.
				EngineRpm = Mathf.Clamp(rpmFromWheels + rpmFromThrottle * (1-ClutchEngaged), IdleRPM, MaxRPM);
				engineTemperature = 90;
				refrigerantTemperature = engineTemperature - 10;
			}
			else
			{
				// A stopped engine ignores throttle and turns only with the wheels.
				Throttle = 0;
				EngineRpm = Mathf.Clamp(rpmFromWheels, 0, MaxRPM);
				engineTemperature = 15;
				refrigerantTemperature = 15;
			}

			// Only whole RPM values are kept.
			EngineRpm = Mathf.Floor(EngineRpm);
			EngineTorque = MaxTorque * Throttle;
			OutputTorque = EngineTorque * ClutchEngaged * GearRatio * TransmissionEfficiency;
		}

		public void BlockFuelFlow(bool isBlocked)
		{
			FuelBlocked = isBlocked;
		}

		public void SetFuelRatio(float ratio)
		{
			if(FuelBlocked) return;	// Ignore any request when the fuel flow is electronically blockd
			// Zero removes fuel, so a running engine stops on its next update.
			FuelRatio = Mathf.Clamp01(ratio);
		}

		public float getFuelRate()
		{
			// Linear in RPM: with defaults, 1350 RPM gives 1350 / 2700 × 0.94 = 0.47 litres per
			// hour.
			if(IsRunning) return EngineRpm / nominalRPM * nominalFuelConsumption;
			return 0f;
		}
	}

}
