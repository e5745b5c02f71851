/*
 * Enumerates game element keys, from LEVEL at 0 through WORLD_CANVAS at 8.
 */
namespace torverix.game.config
{
    public enum GameElements
    {
        LEVEL,
        GAME_CAMERA,
        PLAYER,
        GAME_ENVIRONMENT,
        RACE,
        PLAYER_DATAS,
        PLAYER_CAR_CONTROLLER,
        GAME_UI,
        WORLD_CANVAS
    }
}
