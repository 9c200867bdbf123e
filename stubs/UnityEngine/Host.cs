// Stand-in for the Unity engine: the player loop that Unity runs around the scripts. The host
// program registers a builder per scene build index, starts one and runs the frames; this is
// the stand-in's whole face to the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float frameTime = 1f / 60f;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static bool loading;
		internal static AsyncOperation pendingLoad;
		internal static int pendingLoadIndex;

		static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int frameCount;
		static string prefs = "PlayerPrefs.txt";

		/// <summary>Exceptions thrown by scripts; each is written out and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> errors = new List<Exception>();

		internal class PendingInvoke
		{
			public MonoBehaviour target;
			public string methodName;
			public float time;
		}

		/// <summary>The file that keeps PlayerPrefs between starts.</summary>
		public static string prefsFile
		{
			get { return prefs; }
			set
			{
				prefs = value;
				PlayerPrefs.Reload();
			}
		}

		public static void RegisterScene(int buildIndex, Action build)
		{
			scenes[buildIndex] = build;
		}

		/// <summary>Keeps an object built by a scene builder out of the scene, as a prefab asset.</summary>
		public static void Prefab(GameObject root)
		{
			root.isPrefab = true;
			foreach (GameObject go in Tree(root))
				objects.Remove(go);
		}

		/// <summary>Drops every object, even those kept on load, and loads the scene of that index.</summary>
		public static void Start(int buildIndex)
		{
			Remove(new List<GameObject>(objects));
			pendingLoad = null;
			keysPressed.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Load(buildIndex);
		}

		/// <summary>Unity's end: every object goes, then PlayerPrefs are written.</summary>
		public static void Quit()
		{
			Remove(new List<GameObject>(objects));
			PlayerPrefs.Save();
		}

		public static void PressKey(KeyCode key)
		{
			keysPressed.Add(key);
		}

		public static GameObject[] Objects()
		{
			return objects.ToArray();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--)
				Frame();
		}

		/// <summary>One frame of the player loop, lasting the given unscaled seconds.</summary>
		public static void Frame(float seconds = frameTime)
		{
			if (pendingLoad != null)
				Load(pendingLoadIndex);
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			Input.keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode>();

			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour script in scripts)
				if (!script.started && Runs(script))
				{
					script.started = true;
					Call(script, "Start", null);
				}
			// FixedUpdate runs once a frame here whenever scaled time moves, unlike Unity, which
			// steps it on a fixed timestep and may run it zero or several times in one frame.
			if (Time.deltaTime > 0)
				foreach (MonoBehaviour script in scripts)
					if (script.started && Runs(script))
						Call(script, "FixedUpdate", null);
			Physics();
			foreach (MonoBehaviour script in scripts)
				if (script.started && Runs(script))
					Call(script, "Update", null);

			foreach (PendingInvoke invoke in invokes.ToArray())
				if (invoke.time <= Time.time)
				{
					invokes.Remove(invoke);
					if (!invoke.target.destroyed)
						Call(invoke.target, invoke.methodName, null);
				}
			foreach (Coroutine coroutine in coroutines.ToArray())
				if (!coroutine.done && !coroutine.atEndOfFrame && coroutine.ready())
					Resume(coroutine);
			foreach (Coroutine coroutine in coroutines.ToArray())
				if (!coroutine.done && coroutine.atEndOfFrame)
				{
					coroutine.atEndOfFrame = false;
					Resume(coroutine);
				}

			Input.keysDown.Clear();
			if (pendingLoad != null)
				Load(pendingLoadIndex);
		}

		static bool Runs(MonoBehaviour script)
		{
			return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Scripts()
		{
			var scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component component in go.components)
						if (component is MonoBehaviour script)
							scripts.Add(script);
			return scripts;
		}

		static void Load(int buildIndex)
		{
			AsyncOperation operation = pendingLoad;
			pendingLoad = null;
			var doomed = new List<GameObject>();
			foreach (GameObject go in objects)
				if (!go.transform.root.gameObject.keepOnLoad)
					doomed.Add(go);
			Remove(doomed);
			PlayerPrefs.Save();
			Time.timeSinceLevelLoad = 0;

			var before = new HashSet<GameObject>(objects);
			loading = true;
			try
			{
				scenes[buildIndex]();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (!before.Contains(go))
					foreach (Component component in go.components.ToArray())
						if (component is MonoBehaviour script && !script.awoken && go.activeInHierarchy)
							Wake(script);
			if (operation != null)
				operation.isDone = true;
		}

		static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToArray())
				foreach (GameObject go in Tree(child.gameObject))
					yield return go;
		}

		/// <summary>OnDisable on what was running, OnDestroy on what woke, then the objects are gone.</summary>
		static void Remove(List<GameObject> doomed)
		{
			foreach (GameObject go in doomed)
				if (go.activeInHierarchy)
					foreach (Component component in go.components.ToArray())
						if (component is MonoBehaviour script && script.awoken && script.enabled)
							Call(script, "OnDisable", null);
			foreach (GameObject go in doomed)
				foreach (Component component in go.components.ToArray())
					if (component is MonoBehaviour script && script.awoken)
						Call(script, "OnDestroy", null);
			foreach (GameObject go in doomed)
			{
				go.destroyed = true;
				foreach (Component component in go.components)
					component.destroyed = true;
				objects.Remove(go);
			}
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.target.destroyed);
			// Every removal forgets all overlaps, so pairs that still overlap get OnTriggerEnter2D
			// again on the next frame even if neither side was removed, unlike Unity, which keeps
			// those contacts.
			touching.Clear();
		}

		/// <summary>Runs the messages of an object whose active state in the hierarchy changed.</summary>
		internal static void Activate(GameObject go, bool active)
		{
			if (loading)
				return;
			foreach (Component component in go.components.ToArray())
			{
				if (!(component is MonoBehaviour script))
					continue;
				if (active && go.activeInHierarchy)
					Wake(script);
				else if (!active && script.awoken && script.enabled)
					Call(script, "OnDisable", null);
			}
			if (!active)
				foreach (Coroutine coroutine in coroutines.ToArray())
					if (coroutine.owner.gameObject == go)
					{
						coroutine.done = true;
						coroutines.Remove(coroutine);
					}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf)
					Activate(child.gameObject, active);
		}

		/// <summary>Awake the first time, then OnEnable when the script is enabled.</summary>
		internal static void Wake(MonoBehaviour script)
		{
			if (!script.awoken)
			{
				script.awoken = true;
				Call(script, "Awake", null);
			}
			if (script.enabled && script.gameObject.activeInHierarchy)
				Call(script, "OnEnable", null);
		}

		/// <summary>Calls a script's method of that name, at any access level, if it has one.</summary>
		internal static void Call(MonoBehaviour script, string methodName, object[] arguments)
		{
			int count = arguments == null ? 0 : arguments.Length;
			var key = (script.GetType(), methodName, count);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type type = script.GetType(); method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					foreach (MethodInfo candidate in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == methodName && candidate.GetParameters().Length == count)
							method = candidate;
				methods[key] = method;
			}
			if (method == null)
				return;
			try
			{
				object result = method.Invoke(script, arguments);
				if (result is IEnumerator routine)
					script.StartCoroutine(routine);
			}
			catch (TargetInvocationException ex)
			{
				errors.Add(ex.InnerException);
				Debug.LogError(ex.InnerException.GetType().Name + ": " + ex.InnerException.Message + " in " + script.GetType().Name + "." + methodName);
			}
		}

		/// <summary>Runs a coroutine on to its next yield and sets what it waits for.</summary>
		internal static void Resume(Coroutine coroutine)
		{
			while (coroutine.routines.Count > 0)
			{
				IEnumerator routine = coroutine.routines.Peek();
				bool more;
				try
				{
					more = routine.MoveNext();
				}
				catch (Exception ex)
				{
					errors.Add(ex);
					Debug.LogError(ex.GetType().Name + ": " + ex.Message + " in a coroutine of " + coroutine.owner.GetType().Name);
					break;
				}
				if (!more)
				{
					coroutine.routines.Pop();
					continue;
				}
				object current = routine.Current;
				if (current is IEnumerator nested)
				{
					coroutine.routines.Push(nested);
					continue;
				}
				int frame = frameCount;
				coroutine.ready = () => frameCount > frame;
				if (current is WaitForSeconds wait)
				{
					float until = Time.time + wait.seconds;
					coroutine.ready = () => Time.time >= until;
				}
				else if (current is WaitForEndOfFrame)
					coroutine.atEndOfFrame = true;
				else if (current is AsyncOperation operation)
					coroutine.ready = () => operation.isDone;
				else if (current is Coroutine other)
					coroutine.ready = () => other.done;
				if (!coroutines.Contains(coroutine))
					coroutines.Add(coroutine);
				return;
			}
			coroutine.done = true;
			coroutines.Remove(coroutine);
		}

		/// <summary>OnTriggerEnter2D on the scripts of both objects when two enabled colliders start to overlap.</summary>
		static void Physics()
		{
			var colliders = new List<Collider2D>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component component in go.components)
						if (component is Collider2D collider && collider.enabled)
							colliders.Add(collider);
			var now = new HashSet<(Collider2D, Collider2D)>();
			var entered = new List<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					var pair = (colliders[i], colliders[j]);
					if (colliders[i].gameObject == colliders[j].gameObject || !Overlap(colliders[i], colliders[j]))
						continue;
					now.Add(pair);
					if (!touching.Contains(pair))
						entered.Add(pair);
				}
			// Only the start of an overlap is reported here: pairs that stop overlapping just drop
			// out of touching, and neither OnTriggerStay2D nor OnTriggerExit2D is sent. Any two
			// enabled colliders on different objects count, with no Rigidbody2D or isTrigger
			// check, unlike Unity.
			touching = now;
			foreach (var (a, b) in entered)
			{
				a.gameObject.SendMessage("OnTriggerEnter2D", b);
				b.gameObject.SendMessage("OnTriggerEnter2D", a);
			}
		}

		static bool Overlap(Collider2D a, Collider2D b)
		{
			if (a is CircleCollider2D circleA && b is CircleCollider2D circleB)
				return ((Vector2)circleA.transform.position - (Vector2)circleB.transform.position).magnitude < circleA.WorldRadius + circleB.WorldRadius;
			if (b is CircleCollider2D)
				return Overlap(b, a);
			b.Bounds(out Vector2 min, out Vector2 max);
			if (a is CircleCollider2D circle)
			{
				Vector2 middle = circle.transform.position;
				Vector2 closest = new Vector2(Mathf.Clamp(middle.x, min.x, max.x), Mathf.Clamp(middle.y, min.y, max.y));
				return (middle - closest).magnitude < circle.WorldRadius;
			}
			// Boxes and polygons are compared as axis-aligned rectangles built from position and
			// scale only, so a rotated collider does not turn with its object as it would in
			// Unity.
			a.Bounds(out Vector2 minA, out Vector2 maxA);
			return minA.x < max.x && min.x < maxA.x && minA.y < max.y && min.y < maxA.y;
		}
	}
}
