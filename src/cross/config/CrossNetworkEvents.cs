/*
 * Holds socket event names used by the cross context.
 */
namespace torverix.cross.config{
	public class CrossNetworkEvents{
		public const  string SERVER_TIME = "server:time"; //from server
	}
}
