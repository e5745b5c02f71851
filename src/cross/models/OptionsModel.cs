
namespace torverix.cross.models
{
    /// <summary>
    /// The player's options, loaded from and saved to the data storage.
    /// </summary>
    public class OptionsModel : IOptionsModel
    {
        public bool InvertControls { get; set; }

        public int ControlMode { get; set; }

        /// <summary>
        /// Sound on unless the player turned it off.
        /// </summary>
        public bool Sound { get; set; } = true;

        public string PlayerName { get; set; } = string.Empty;
    }
}
