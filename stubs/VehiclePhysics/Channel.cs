// Stand-in for the vehicle-physics asset's data bus channels.
namespace VehiclePhysics
{
    public static class Channel
    {
        public const int Input = 0;
    }
}
