/*
 * Re-dispatches Unity's 2D collision and trigger enter/exit callbacks as Strange signals, so other
 * code can subscribe without its own component here. Collision signals pass the Collision2D and
 * trigger signals pass the other Collider2D.
 */
using UnityEngine;
using strange.extensions.signal.impl;


namespace torverix.common {
    /// <summary>
    /// Unity only sends these 2D callbacks to an object that has a Collider2D.
    /// </summary>
    [RequireComponent(typeof(Collider2D))]
    public class ColliderHandler : MonoBehaviour
    {
        public Signal<Collision2D> enterCollisionSignal = new Signal<Collision2D>();
        public Signal<Collision2D> exitCollisionSignal = new Signal<Collision2D>();

        public Signal<Collider2D> enterTriggerSignal = new Signal<Collider2D>();
        public Signal<Collider2D> exitTriggerSignal = new Signal<Collider2D>();

        private void OnCollisionEnter2D(Collision2D collision)
        {
            enterCollisionSignal.Dispatch(collision);
        }

        private void OnCollisionExit2D(Collision2D collision)
        {
            exitCollisionSignal.Dispatch(collision);
        }

        private void OnTriggerEnter2D(Collider2D collider)
        {
            enterTriggerSignal.Dispatch(collider);	
        }

        private void OnTriggerExit2D(Collider2D collider)
        {
            exitTriggerSignal.Dispatch(collider); 
        }
    }
}
