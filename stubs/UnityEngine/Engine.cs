// Stand-in for the Unity engine, not Unity's code and not its API: the host that plays the
// engine's part for a run or a test. It holds the scene, prefabs, levels and input state, and
// runs frames in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float fixedStep = 0.02f;

		// Set by the host: a builder per level name, user layer names, input, the GUI button clicked
		// this frame (a level with no builder loads empty).
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static string[] layers = new string[32];
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		// Held buttons and keys by name; "Mouse0" is the mouse button.
		public static HashSet<string> held = new HashSet<string>();
		public static Vector3 mousePosition;
		public static string clickedButton;

		// Read by the host: the level loaded last, texts drawn by OnGUI this frame, gizmo lines, Quit.
		public static string loadedLevel;
		public static List<string> gui = new List<string>();
		public static List<Vector3[]> gizmoLines = new List<Vector3[]>();
		public static bool quit;

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> destroyQueue = new List<GameObject>();
		internal static string levelToLoad;
		internal static HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		static HashSet<string> heldBefore = new HashSet<string>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider2D, Collider2D>> contacts = new HashSet<Tuple<Collider2D, Collider2D>>();
		static Collider2D hovered, pressed;
		static int frameCount;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		// Empties the scene and resets time and input, between tests.
		public static void Reset() {
			levels.Clear();
			axes.Clear();
			held.Clear();
			gui.Clear();
			gizmoLines.Clear();
			scene.Clear();
			destroyQueue.Clear();
			down.Clear();
			up.Clear();
			heldBefore.Clear();
			routines.Clear();
			contacts.Clear();
			layers = new string[32];
			layers[0] = "Default";
			mousePosition = new Vector3();
			clickedButton = loadedLevel = levelToLoad = null;
			hovered = pressed = null;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
		}

		// Takes the object and its children out of the scene: no messages, not found, cloned by Instantiate.
		public static void MakePrefab(GameObject prefab) {
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>()) {
				scene.Remove(t.gameObject);
			}
		}

		// The scene view's gizmo pass.
		public static void DrawGizmos(Camera sceneCamera) {
			Camera.current = sceneCamera;
			gizmoLines.Clear();
			foreach (MonoBehaviour behaviour in Behaviours()) {
				Send(behaviour, "OnDrawGizmos");
			}
		}

		public static void Run(int frames) {
			for (int i = 0; i < frames; i++) {
				Frame();
			}
		}

		static void Frame() {
			frameCount++;
			down = new HashSet<string>(held.Except(heldBefore));
			up = new HashSet<string>(heldBefore.Except(held));
			heldBefore = new HashSet<string>(held);

			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken)) {
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.awoken && b.enabled && !b.started)) {
				behaviour.started = true;
				Send(behaviour, "Start");
			}

			Time.time += Time.deltaTime;
			if (Time.timeScale > 0) {
				Call("FixedUpdate");
				foreach (Rigidbody2D body in scene.SelectMany(g => g.GetComponents<Rigidbody2D>())) {
					body.velocity = new Vector2(body.velocity.x + body.force.x / body.mass * fixedStep, body.velocity.y + body.force.y / body.mass * fixedStep);
					body.force = new Vector2();
					body.transform.position += new Vector3(body.velocity.x * fixedStep, body.velocity.y * fixedStep, 0);
				}
				Touch();
				Resume(r => r.body.Current is WaitForFixedUpdate);
			}

			Mouse();
			Call("Update");
			Resume(r => !(r.body.Current is WaitForFixedUpdate) && r.frame < frameCount && Time.time >= r.until);
			gui.Clear();
			Call("OnGUI");
			clickedButton = null;

			while (destroyQueue.Count > 0) {
				Remove(destroyQueue[0]);
				destroyQueue.RemoveAt(0);
			}
			if (levelToLoad != null) {
				loadedLevel = levelToLoad;
				levelToLoad = null;
				foreach (GameObject root in scene.Where(g => g.transform.parent == null && !g.kept).ToArray()) {
					Remove(root);
				}
				Action build;
				if (levels.TryGetValue(loadedLevel, out build)) {
					build();
				}
			}
		}

		internal static IEnumerable<Collider2D> Colliders() {
			return scene.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);
		}

		static MonoBehaviour[] Behaviours() {
			return scene.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();
		}

		static void Call(string message) {
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started && b.enabled)) {
				Send(behaviour, message);
			}
		}

		static void Send(GameObject target, string message, object argument = null) {
			if (target != null) {
				foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>()) {
					Send(behaviour, message, argument);
				}
			}
		}

		// Finds the message by name, private or public, with or without its one parameter. An
		// exception is logged and the frame goes on, as in Unity.
		static void Send(MonoBehaviour behaviour, string message, object argument = null) {
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (method != null) {
					method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] { argument } : null);
				}
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		// Destroys the object and its children, with OnDestroy.
		static void Remove(GameObject target) {
			if (target == null) {
				return;
			}
			foreach (Transform child in target.transform) {
				Remove(child.gameObject);
			}
			Send(target, "OnDestroy");
			target.transform.Attach(null);
			foreach (Component component in target.components) {
				component.destroyed = true;
			}
			target.destroyed = true;
			scene.Remove(target);
		}

		// Overlapping enabled colliders, at least one with a body and not on the same body.
		static void Touch() {
			Collider2D[] colliders = Colliders().ToArray();
			Rigidbody2D[] bodies = colliders.Select(c => c.body).ToArray();
			HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					if ((bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && colliders[i].Overlaps(colliders[j].center, colliders[j].extents)) {
						touching.Add(Tuple.Create(colliders[i], colliders[j]));
					}
				}
			}
			foreach (Tuple<Collider2D, Collider2D> pair in touching) {
				Contact(pair, contacts.Contains(pair) ? "Stay" : "Enter");
			}
			foreach (Tuple<Collider2D, Collider2D> pair in contacts.Where(p => !touching.Contains(p))) {
				Contact(pair, "Exit");
			}
			contacts = touching;
		}

		static void Contact(Tuple<Collider2D, Collider2D> pair, string phase) {
			Collider2D a = pair.Item1, b = pair.Item2;
			if (a.isTrigger || b.isTrigger) {
				Send(a.gameObject, "OnTrigger" + phase + "2D", b);
				Send(b.gameObject, "OnTrigger" + phase + "2D", a);
			} else {
				Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b });
				Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a });
			}
		}

		// The collider under the mouse gets OnMouseEnter and OnMouseExit, and OnMouseUpAsButton when
		// the button is released over the collider it was pressed on.
		static void Mouse() {
			Camera camera = Camera.main;
			Collider2D over = null;
			if (camera != null) {
				Vector3 point = camera.ScreenToWorldPoint(mousePosition);
				over = Colliders().FirstOrDefault(c => c.Overlaps(point, new Vector2()));
			}
			if (over != hovered) {
				Send(hovered == null ? null : hovered.gameObject, "OnMouseExit");
				Send(over == null ? null : over.gameObject, "OnMouseEnter");
				hovered = over;
			}
			if (down.Contains("Mouse0")) {
				pressed = over;
			}
			if (up.Contains("Mouse0") && over != null && over == pressed) {
				Send(over.gameObject, "OnMouseUpAsButton");
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Advance(new Routine { owner = owner, body = body });
		}

		static void Resume(Func<Routine, bool> due) {
			foreach (Routine routine in routines.Where(due).ToArray()) {
				Advance(routine);
			}
		}

		// Runs the coroutine to its next yield; it ends with its owner.
		static void Advance(Routine routine) {
			routines.Remove(routine);
			if (routine.owner == null || !routine.body.MoveNext()) {
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = Time.time + (wait == null ? 0 : wait.seconds);
			routine.frame = frameCount;
			routines.Add(routine);
		}
	}
}
