/*
 * Key position versus effective status, a blocking switch, and an event raised when the status
 * changes.
 */
namespace VehicleDynamics
{
    public interface IIgnitionController
    {
        IgnitionState Status { get; }

        IgnitionState KeyStatus { get; }

        bool IsBlocked { get; }

        event System.Action<IgnitionState> OnStatusChanged;

        void SetKeyStatus(IgnitionState newStatus);

        void SetBlocked(bool isBlocked);
    }
}
