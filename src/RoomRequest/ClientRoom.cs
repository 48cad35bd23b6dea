namespace RoomRequest
{
    /// <summary>
    /// The player's seat in a PvP room on the room server. getCurrentRoom() is null unless the
    /// player has joined a room and not left it.
    /// </summary>
    public class ClientRoom
    {
        private static ClientRoom currentRoom;

        public readonly string roomName;
        public readonly int playerId;

        private ClientRoom(string roomName, int playerId)
        {
            this.roomName = roomName;
            this.playerId = playerId;
        }

        public static ClientRoom getCurrentRoom()
        {
            return currentRoom;
        }

        /// <summary>
        /// Leaves the current room, if any, and joins (or opens) the named one.
        /// </summary>
        public static ClientRoom JoinRoom(string roomName)
        {
            LeaveRoom();
            currentRoom = new ClientRoom(roomName, RoomServer.Join(roomName));
            return currentRoom;
        }

        public static void LeaveRoom()
        {
            if (currentRoom != null)
            {
                RoomServer.Leave(currentRoom.roomName, currentRoom.playerId);
                currentRoom = null;
            }
        }

        /// <summary>
        /// Tells the room this player picked up an item (a TypeItem value).
        /// </summary>
        public void updateItem(byte item)
        {
            RoomServer.UpdateItem(roomName, playerId, item);
        }
    }
}
