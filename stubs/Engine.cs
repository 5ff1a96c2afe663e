// Stand-in for the Unity engine: the host's side, which the start drives. It holds the scene,
// the keys held, the levels, and runs one frame at a time: Start, contacts, Update, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> scene = new ();
		public static List<Action> levels = new ();
		public static HashSet<KeyCode> held = new ();
		internal static HashSet<KeyCode> heldBefore = new ();
		internal static List<Routine> routines = new ();
		internal static List<GameObject> doomed = new ();
		internal static int nextLevel = -1;
		static HashSet<(Collider2D, Collider2D)> touching = new ();
		static int frame;

		// Clears the scene and builds the level again.
		public static void Load (int level) {
			scene.Clear ();
			routines.Clear ();
			touching.Clear ();
			nextLevel = -1;
			Application.loadedLevel = level;
			levels[level] ();
		}

		public static void Frame () {
			Time.time = ++frame * Time.deltaTime;
			List<MonoBehaviour> behaviours = scene.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour b in behaviours.Where (b => b.enabled && !b.started)) {
				b.started = true;
				Call (b, "Start");
			}
			Contacts ();
			foreach (MonoBehaviour b in behaviours.Where (b => b.enabled && b.started)) {
				Call (b, "Update");
			}
			foreach (Routine r in routines.ToList ()) {
				if (!r.dead && r.due <= frame) {
					Resume (r);
				}
			}
			routines.RemoveAll (r => r.dead || doomed.Contains (r.owner.gameObject));
			scene.RemoveAll (doomed.Contains);
			doomed.Clear ();
			heldBefore = new HashSet<KeyCode> (held);
			if (nextLevel >= 0) {
				Load (nextLevel);
			}
		}

		internal static void Log (string kind, object message) => Console.WriteLine ($"{Time.time:0.00} {kind}: {message}");

		static object Call (object target, string method, params object[] args) =>
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (target, args);

		// A coroutine runs at once to its first yield.
		internal static void StartRoutine (MonoBehaviour owner, string method) {
			Routine r = new Routine { owner = owner, name = method, steps = (IEnumerator)Call (owner, method) };
			routines.Add (r);
			Resume (r);
		}

		// Next frame after null; after WaitForSeconds, the first frame at which the time is up.
		static void Resume (Routine r) {
			if (!r.steps.MoveNext ()) {
				r.dead = true;
				return;
			}
			float wait = r.steps.Current is WaitForSeconds w ? w.seconds : 0;
			r.due = frame + Math.Max (1, (int)Math.Ceiling (wait / Time.deltaTime - 0.001));
		}

		// Enter messages go to both objects when two colliders begin to overlap.
		static void Contacts () {
			List<Collider2D> colliders = scene.SelectMany (g => g.components).OfType<Collider2D> ().ToList ();
			HashSet<(Collider2D, Collider2D)> now = new ();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !Overlap (a, b)) {
						continue;
					}
					now.Add ((a, b));
					if (touching.Contains ((a, b))) {
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					Send (a, b, trigger);
					Send (b, a, trigger);
				}
			}
			touching = now;
		}

		static bool Overlap (Collider2D a, Collider2D b) {
			Vector3 d = a.transform.position - b.transform.position, sa = a.transform.localScale, sb = b.transform.localScale;
			return Math.Abs (d.x) * 2 < a.size.x * sa.x + b.size.x * sb.x && Math.Abs (d.y) * 2 < a.size.y * sa.y + b.size.y * sb.y;
		}

		static void Send (Collider2D to, Collider2D other, bool trigger) {
			foreach (MonoBehaviour b in to.gameObject.GetComponents<MonoBehaviour> ()) {
				Call (b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D ());
			}
		}
	}

	class Routine {
		public MonoBehaviour owner;
		public string name;
		public IEnumerator steps;
		public int due;
		public bool dead;
	}
}
