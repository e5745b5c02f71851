/*
 * Carries one object's network state: an integer ID, a position, a single rotation value and an
 * optional name.
 */
using System;
using UnityEngine;

namespace torverix.game.models {
    public class NetworkObjectModel {
        public NetworkObjectModel(int id, Vector3 pos, float rotation) {
            ID = id;
            position = pos;
            this.rotation = rotation;
        }

        /// <summary>
        /// Chains to the three-argument constructor and then sets name, which otherwise stays null.
        /// </summary>
        public NetworkObjectModel(String name, int id, Vector3 pos, float rotation) : this(id, pos, rotation) {
            this.name = name;
        }

        public int ID { get; set; }
        public Vector3 position { get; set; }
        public float rotation { get; set; }
        public String name { get; set; }
    }
}
