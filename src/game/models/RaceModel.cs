/*
 * Holds the race height and the current round number, both plain settable values.
 */
namespace torverix.game.models {
    public class RaceModel : IRaceModel {
        public RaceModel() {
			
        }

        public float RaceHeight { get; set; }

        public int Round { get; set; }
    }
}
