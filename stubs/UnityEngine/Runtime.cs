// Stand-in for the Unity engine, not Unity's code: time, input, level loading, logging and
// coroutine waits, with only the members that the scripts of src/ call.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;

		public static float time { get; internal set; }

		public static float deltaTime { get { return Engine.fixedStep * timeScale; } }
	}

	// The host sets the axes, the held buttons and keys and the mouse; Down and Up hold for the
	// frame in which the held state changed.
	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }

		public static float GetAxis(string axisName) {
			float value;
			Engine.axes.TryGetValue(axisName, out value);
			return value;
		}

		public static bool GetButton(string buttonName) {
			return Engine.held.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName) {
			return Engine.down.Contains(buttonName);
		}

		public static bool GetKey(KeyCode key) {
			return GetButton(key.ToString());
		}

		public static bool GetKeyDown(KeyCode key) {
			return GetButtonDown(key.ToString());
		}

		public static bool GetKeyUp(KeyCode key) {
			return Engine.up.Contains(key.ToString());
		}
	}

	public static class Application
	{
		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name) {
			Engine.levelToLoad = name;
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForFixedUpdate
	{
	}
}
