using torverix.common;
using torverix.game.views;
using SocketIO;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives a car from "move" socket events, handing each position and rotation to its
/// DynamicObjectView.
/// </summary>
public class Drive : MonoBehaviour {
    private DynamicObjectView view;
    
    private CarController controller;
    private Transform tf;

    private SocketIOComponent socket;

	// Use this for initialization
	void Start () {
        controller = GetComponent<CarController>();
        // This overrides the speed cap of this car's config to 200.
        controller.carConfig.MaxSpeed = 200;

        // The scene must contain an object tagged "Network" with a SocketIOComponent on it, or
        // this line throws.
        socket = GameObject.FindWithTag("Network").GetComponent<SocketIOComponent>();
        // The handler is registered before view is assigned, so a "move" event that arrives before
        // the last line runs would hit a null view.
        socket.On("move", MoveMe);
        tf = GetComponent<Transform>();
        view = GetComponent<DynamicObjectView>();
    }

    public void MoveMe(SocketIOEvent e) {
        float x = NetworkEvent.GetFloat("x", e.data);
        float y = NetworkEvent.GetFloat("y", e.data);
        float rotation = NetworkEvent.GetFloat("r", e.data);
        // The time arrives as a string and is parsed into a long for SetNetworkPosition.
        long time = NetworkEvent.GetStringAsLong("t", e.data);

        Vector3 v = new Vector3(x, y, 0f); 
        view.SetNetworkPosition(v, time);
        view.SetRotation(rotation);
    }

    void OnDestroy() {
        socket.Off("move", MoveMe);
    }

    private class Vect2 {
        public String x { get; set; }
        public String y { get; set; }
    }

    // Update is called once per frame
    void Update () {
    }
}
