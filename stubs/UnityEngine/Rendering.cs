// Stand-in for the Unity engine, not Unity's code: sprites, cameras, animators, the GUI and
// gizmos, with only the members that the scripts of src/ call. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
		// Set by the host: the sprite's size in world units at scale 1.
		public Vector2 size;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color;
		public bool enabled = true;

		public Bounds bounds {
			get {
				Vector2 size = sprite == null ? new Vector2() : sprite.size;
				Vector3 scale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), 0));
			}
		}
	}

	public class Camera : Behaviour
	{
		// Half the view's height in world units.
		const float orthographicSize = 5;

		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }

		public static Camera current { get; internal set; }

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - Screen.width / 2f) * unit, eye.y + (position.y - Screen.height / 2f) * unit, eye.z + position.z);
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 600;
	}

	public class RuntimeAnimatorController : Object
	{
	}

	// Holds its parameters and a current state, which the host sets with Play.
	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		[NonSerialized] Dictionary<string, int> parameters = new Dictionary<string, int>();
		string state = "";

		public void SetBool(string name, bool value) {
			parameters[name] = value ? 1 : 0;
		}

		public void SetInteger(string name, int value) {
			parameters[name] = value;
		}

		public void SetTrigger(string name) {
			parameters[name] = 1;
		}

		public void ResetTrigger(string name) {
			parameters[name] = 0;
		}

		public bool GetBool(string name) {
			return GetInteger(name) != 0;
		}

		public int GetInteger(string name) {
			int value;
			parameters.TryGetValue(name, out value);
			return value;
		}

		public void Play(string stateName) {
			state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo(state);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state) {
			this.state = state;
		}

		public bool IsName(string name) {
			return state == name;
		}
	}

	public class GUISkin : Object
	{
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
	}

	// Drawing a window or a button records its text; a button is clicked when the host says so.
	public static class GUILayout
	{
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text) {
			Engine.gui.Add(text);
			func(id);
			return screenRect;
		}

		public static bool Button(string text) {
			Engine.gui.Add(text);
			return text == Engine.clickedButton;
		}
	}

	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to) {
			Engine.gizmoLines.Add(new[] { from, to });
		}
	}
}
