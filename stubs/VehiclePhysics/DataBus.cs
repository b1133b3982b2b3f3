// Stand-in for the vehicle-physics asset's data bus: integer values by channel and index, 0 until
// set.
using System.Collections.Generic;

namespace VehiclePhysics
{
    public class DataBus
    {
        private readonly Dictionary<(int, int), int> values = new Dictionary<(int, int), int>();

        public int Get(int channel, int index)
        {
            return values.TryGetValue((channel, index), out int value) ? value : 0;
        }

        public void Set(int channel, int index, int value)
        {
            values[(channel, index)] = value;
        }
    }
}
