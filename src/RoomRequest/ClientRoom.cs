namespace RoomRequest
{
    /// <summary>
    /// The player's seat in a PvP room on the room server. getCurrentRoom() is null while the
    /// player is in no room.
    /// </summary>
    public class ClientRoom
    {
        private static ClientRoom currentRoom;

        public string roomName;

        public static ClientRoom getCurrentRoom()
        {
            return currentRoom;
        }

        /// <summary>
        /// Tells the room this player picked up an item (a TypeItem value).
        /// </summary>
        public void updateItem(byte item)
        {
            RoomServer.UpdateItem(roomName, item);
        }
    }
}
