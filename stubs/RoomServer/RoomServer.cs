// Stand-in for the PvP room server: rooms by name, the players seated in them, and every item
// pickup a player reported, kept where the host and tests can read them.
using System.Collections.Generic;
using UnityEngine;

namespace RoomRequest
{
    public static class RoomServer
    {
        public class Room
        {
            public readonly List<int> players = new List<int>();
            /// <summary>Each reported pickup: player id -> item.</summary>
            public readonly List<KeyValuePair<int, byte>> items = new List<KeyValuePair<int, byte>>();
        }

        public static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

        private static int lastPlayerId;

        public static void Reset()
        {
            rooms.Clear();
            lastPlayerId = 0;
        }

        /// <summary>
        /// Seats a new player in the room (opening it if needed) and returns the player's id.
        /// </summary>
        internal static int Join(string roomName)
        {
            Room room;
            if (!rooms.TryGetValue(roomName, out room))
            {
                room = new Room();
                rooms[roomName] = room;
            }
            room.players.Add(++lastPlayerId);
            return lastPlayerId;
        }

        internal static void Leave(string roomName, int playerId)
        {
            Room room;
            if (rooms.TryGetValue(roomName, out room))
            {
                room.players.Remove(playerId);
            }
        }

        /// <summary>
        /// Kept only from a player seated in the room; anything else is refused.
        /// </summary>
        internal static void UpdateItem(string roomName, int playerId, byte item)
        {
            Room room;
            if (!rooms.TryGetValue(roomName, out room) || !room.players.Contains(playerId))
            {
                Debug.LogWarning("RoomServer: player " + playerId + " is not in room " + roomName + "; item " + item + " refused.");
                return;
            }
            room.items.Add(new KeyValuePair<int, byte>(playerId, item));
        }
    }
}
