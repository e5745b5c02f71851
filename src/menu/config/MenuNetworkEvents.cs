/*
 * Event name strings for menu network messages. LoginToServerCommand sends PLAYER_LOGIN with the
 * player's name as its payload.
 */
using torverix.common;

namespace torverix.menu.config {
    public class MenuNetworkEvents {
        public const string ROOM_LEAVE = "room:leave";
        public const string ROOM_CREATE = "room:create";
        public const string PLAYER_CONNECT = "player:connect";
        public const string PLAYER_LOGIN = "player:login";
        public const string PLAYER_LOGOUT = "player:logout";

    }
}
