
/*
 * Race state contract: a float RaceHeight and an integer Round, both settable.
 */
namespace torverix.game.models
{
    public interface IRaceModel
    {
        float RaceHeight
        {
            get;
            set;
        }

        int Round
        {
            get;
            set;
        }
    }
}
