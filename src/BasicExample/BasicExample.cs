using InControl;
using UnityEngine;


namespace BasicExample
{
	// This example demonstrates the most basic use of the InControl input manager.
	// Just place this script on some game object in your scene to run it.
	//
	public class BasicExample : MonoBehaviour
	{
		void Update()
		{
			var inputDevice = InputManager.ActiveDevice;

			// The left stick turns the object in world space by up to 500 degrees per second. X
			// yaws, Y pitches.
			transform.Rotate( Vector3.down, 500.0f * Time.deltaTime * inputDevice.LeftStickX, Space.World );
			transform.Rotate( Vector3.right, 500.0f * Time.deltaTime * inputDevice.LeftStickY, Space.World );

			var red = inputDevice.Action1.IsPressed ? Color.red : Color.white;
			var green = inputDevice.Action2.IsPressed ? Color.green : Color.white;

			// Half blend: none pressed gives white, Action1 alone gives pink, and both give dark
			// yellow.
			GetComponent<Renderer>().material.color = Color.Lerp( red, green, 0.5f );
		}
}
}
