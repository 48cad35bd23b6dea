// Stand-in for the PvP room server: every item pickup a player reported, kept by room so the host
// and tests can read it.
using System.Collections.Generic;

namespace RoomRequest
{
    public static class RoomServer
    {
        /// <summary>Each room's reported pickups (TypeItem values), in order.</summary>
        public static readonly Dictionary<string, List<byte>> items = new Dictionary<string, List<byte>>();

        internal static void UpdateItem(string roomName, byte item)
        {
            List<byte> room;
            if (!items.TryGetValue(roomName, out room))
            {
                room = new List<byte>();
                items[roomName] = room;
            }
            room.Add(item);
        }
    }
}
