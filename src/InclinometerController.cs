/*
 * Measures the vehicle's fore-aft slope from wheel contact points and its roll and pitch from the
 * transform. After injection it waits for the vehicle service's ready signal, then tracks spawn
 * start and completion so that slope readings are zero during a respawn. SetVehiclePhysics picks
 * the front and rear wheels once, and FixedUpdate recomputes Slope and Grade from their contact
 * points on each physics step. Rolling and Pitching are computed when read, and each read can
 * raise the stored maximum.
 */
using EdyCommonTools;
using UnityEngine;
using VehiclePhysics;
using Zenject;

namespace VehicleDynamics
{
    public class InclinometerController : MonoBehaviour, IInclinometer, IComponent, IVehiclePhysicsReliant
    {
        
        #region Dependencies

        private IVehicleService _vehicleService;
        
        #endregion    

        #region Life Cycle Methods

        [Inject]
        private void Inject(IVehicleService vehicleService)
        {
            _vehicleService = vehicleService;
            // Spawn events are subscribed only once the vehicle is ready.
            _vehicleService.SubscribeVehicleReady(OnVehicleReady);
        }

        private void OnVehicleReady()
        {
            _vehicleService.OnStartSpawn += OnStartSpawn;
            _vehicleService.OnCompletedSpawn += OnCompletedSpawn;
        }
        
        private void OnStartSpawn()
        {
            _isRespawnVehicle = true;
        }
        
        private void OnCompletedSpawn()
        {
            _isRespawnVehicle = false;
        }    

        #endregion
        
        #region Inclinometer

        private bool _initialized;
            
        private VehiclePhysics.VehicleBase _vehicleBase;


        private int _wheelIndexFront;
        private int _wheelIndexRear;
        private bool _isRespawnVehicle;


        public void SetVehiclePhysics(VehicleBase vehiclebase)
        {
            _vehicleBase = vehiclebase;
            _wheelIndexFront = GetWheelIndex(0);
            // The rear wheel comes from the last axle. A -1 from either lookup keeps FixedUpdate
            // reporting zero.
            _wheelIndexRear = GetWheelIndex(_vehicleBase.GetAxleCount() - 1);

            _initialized = true;
        }

        public void ApplyParsedSettings(bool parsedSettingsInclinometer)
        {
            IsInclinometerEnabled = parsedSettingsInclinometer;
        }

        private int GetWheelIndex(int axle)
        {
            // A negative index means the axle has no default-position wheel at all.
            var index = _vehicleBase.GetWheelIndex(axle, VehicleBase.WheelPos.Default);
            if (index < 0)
            {
                return -1;
            }

            // Workaround to use the wheel at the left or right in the absence of the middle wheel
            if (_vehicleBase.wheelState[index] != null)
            {
                return index;
            }

            // Falls back to the right-hand wheel, and gives -1 if that one is missing too.
            index = _vehicleBase.GetWheelIndex(axle, VehicleBase.WheelPos.Right);
            if (index < 0 || _vehicleBase.wheelState[index] == null)
            {
                return -1;
            }

            return index;
        }

        public float Slope { get; private set; }
        
        public float Grade { get; private set; }
        
        public float Rolling
        {
            get
            {
                // Euler angles come in as 0..360, so values above 180 are shifted negative. For
                // example, z = 350 becomes -10, so MaxRolling is compared against 10 and the
                // property returns +10 after the sign flip.
                float rolling = this.transform.rotation.eulerAngles.z;

                if (rolling > 180f)
                {
                    rolling -= 360f;
                }

                float absRolling = rolling;

                if (absRolling < 0)
                {
                    absRolling *= -1;
                }

                if (absRolling > MaxRolling)
                {
                    MaxRolling = absRolling;
                }

                if (MaxRolling > 180f)
                {
                    MaxRolling = 180f;
                }

                return (rolling * (-1));
            }
        }
        
        public float Pitching
        {
            get
            {
                // Same handling as Rolling, around the x axis. Reading the property is the only
                // thing that updates MaxPitching.
                float pitching = this.transform.rotation.eulerAngles.x;

                if (pitching > 180f)
                {
                    pitching -= 360f;
                }

                float absPitching = pitching;

                if (absPitching < 0)
                {
                    absPitching *= -1;
                }

                if (absPitching > MaxPitching)
                {
                    MaxPitching = absPitching;
                }

                if (MaxPitching > 180f)
                {
                    MaxPitching = 180f;
                }

                return (pitching * (-1));
            }
        }
        
        /// <summary>
        /// Only grows, through reads of Rolling, and is never reset here.
        /// </summary>
        public float MaxRolling { get; private set; }

        public float MaxPitching { get; private set; }
        
        public bool IsInclinometerEnabled { get; private set; }

        private void FixedUpdate()
        {
            // Zero slope is reported until initialized, while wheel data or either wheel is
            // missing, and during a respawn.
            if (!_initialized ||
                _vehicleBase.wheelState == null ||
                _vehicleBase.wheelState.Length == 0 ||
                _wheelIndexFront < 0 ||
                _wheelIndexRear < 0 ||
                _isRespawnVehicle)
            {
                Slope = 0f;
                Grade = 0f;
                
                return;
            }
            
            Vector3 frontContactPoint = _vehicleBase.wheelState[_wheelIndexFront].hit.point;
            Vector3 rearContactPoint = _vehicleBase.wheelState[_wheelIndexRear].hit.point;
            // Projects both points onto the plane through the vehicle whose normal is its right
            // axis. This removes sideways offset, so only the fore-aft profile counts.
            frontContactPoint = MathUtility.ClosestPointOnPlane(_vehicleBase.cachedTransform.position, _vehicleBase.cachedTransform.right, frontContactPoint);
            rearContactPoint = MathUtility.ClosestPointOnPlane(_vehicleBase.cachedTransform.position, _vehicleBase.cachedTransform.right, rearContactPoint);
            // Positive when the front contact point is above the rear one.
            Slope = 90f - Vector3.Angle(frontContactPoint - rearContactPoint, Vector3.up);                                          // Angle with the horizontal line
            // Grade is tan(slope) as a percentage, so 10 degrees gives about 17.6 percent. The
            // clamp caps it at ±50 percent, which is reached near 26.6 degrees.
            Grade = Mathf.Clamp(Mathf.Tan(Slope * Mathf.Deg2Rad) * 100f, -50f, 50f);
        }

        #endregion

    }
}
