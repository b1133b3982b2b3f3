/*
 * An empty interface with no members to implement.
 */
namespace VehicleDynamics
{
    public interface IComponent
    {
    }
}
