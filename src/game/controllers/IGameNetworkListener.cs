/*
 * Lets GameContext unhook the game's network handlers when the context is removed.
 */
namespace torverix.game.controllers
{
    public interface IGameNetworkListener
    {
        void UnbindAll();
    }
}
