
/*
 * Player state contract: a float Boost and a CarConfigModel, both settable.
 */
namespace torverix.game.models
{
    public interface IPlayerModel
    {
        float Boost
        {
            get;
            set;
        }

        CarConfigModel CarConfig
        {
            get;
            set;
        }
    }
}
