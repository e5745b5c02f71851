/*
 * Holds one networked player's ID, name and score, all set by the constructor and settable
 * afterwards.
 */
using System;

namespace torverix.game.models {

	public class NetworkPlayerModel {
		public NetworkPlayerModel(int id, String name, int score) {
			ID = id;
			this.name = name;
			this.score = score;
		}

		public int ID { get; set; } 
		public String name { get; set; }
		public int score { get; set; }
	}
}
