namespace torverix.game.config
{
    /// <summary>
    /// Event names for the game's network messages; the server uses the same strings.
    /// </summary>
    public class GameNetworkEvents
    {
        public const string PLAYER_TAKE_BONUS = "player:take:bonus";
        public const string PLAYER_PASS_LINE = "player:pass:line";
        public const string PLAYER_DIE = "player:die";
        public const string PLAYER_DEAD = "player:dead";
        public const string PLAYER_SCORE_UPDATE = "player:score:update";
        public const string ALL_PLAYERS_SCORE_UPDATE = "players:score:update";
    }
}
