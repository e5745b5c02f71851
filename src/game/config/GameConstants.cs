namespace torverix.game.config
{
    /// <summary>
    /// Game tuning values. Boost speeds are per second, on the 0 to 100 boost scale and the car's
    /// max speed.
    /// </summary>
    public class GameConstants
    {
        /// <summary>
        /// World units per road item position point; RaceView sets it from the camera width.
        /// </summary>
        public static float POINTS_PER_PIXEL_ROAD_ITEM = 0.1f;

        public const float BOOST_CONSUMPTION_SPEED = 30f;
        public const float BOOST_INCREASE_SPEED = 30f;
        public const float BOOST_REGENERATION_SPEED = 15f;
        public const float BOOST_REDUCE_SPEED = 30f;
    }
}
