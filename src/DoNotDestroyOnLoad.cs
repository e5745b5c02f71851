/*
 * Marks this component's GameObject to survive scene loads, during Awake.
 */
using UnityEngine;

public class DoNotDestroyOnLoad : MonoBehaviour {

    void Awake () 
    {
        DontDestroyOnLoad(gameObject);
    }
	
}
