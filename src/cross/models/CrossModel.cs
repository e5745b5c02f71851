
namespace torverix.cross.models
{
    /// <summary>
    /// The player's identity and counters, shared by every context.
    /// </summary>
    public class CrossModel : ICrossModel
    {
        public int ID { get; set; }

        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Empty until a room is named; JoinRoomCommand then joins the default room.
        /// </summary>
        public string RoomName { get; set; } = string.Empty;

        public int Parties { get; set; }

        public int GameOver { get; set; }
    }
}
