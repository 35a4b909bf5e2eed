// A stand-in for the Unity engine, which cannot run here: time, GUI, sound, and the player loop that runs a scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Application
	{
		internal static bool quitting;

		// The run ends after this frame.
		public static void Quit()
		{
			quitting = true;
		}
	}

	// No renderer here: a box's text is written to the console when it changes.
	public static class GUI
	{
		static string shown;

		public static void Box(Rect position, string text)
		{
			if (text != shown)
				Console.WriteLine(text);
			shown = text;
		}
	}

	// No sound device here: playing writes a line.
	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("(sound) " + name + " plays");
		}
	}

	// The host's player loop: one scene, run frame by frame.
	public static class Player
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void Load(params GameObject[] objects)
		{
			scene = new List<GameObject>(objects);
			destroyed.Clear();
			touching.Clear();
			Application.quitting = false;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> scripts;
			while ((scripts = Scripts().FindAll(s => !s.started)).Count > 0)
				foreach (MonoBehaviour script in scripts) {
					script.started = true;
					Send(script, "Start", null);
				}
			// Bodies move by velocity alone and are never pushed apart or spun, unlike Unity,
			// whose solver separates colliding bodies and applies angularVelocity.
			foreach (GameObject g in scene) {
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body != null) {
					Vector3 move = body.velocity * deltaTime;
					if ((body.constraints & RigidbodyConstraints.FreezePositionY) != 0)
						move.y = 0;
					g.transform.position += move;
				}
			}
			Contacts();
			scripts = Scripts().FindAll(s => s.started);
			foreach (MonoBehaviour script in scripts)
				Send(script, "Update", null);
			foreach (MonoBehaviour script in scripts)
				Send(script, "OnGUI", null);
			List<Object> ending = destroyed;
			destroyed = new List<Object>();
			ending.ForEach(DestroyNow);
		}

		// A GameObject leaves the scene, a component its GameObject; each script gets OnDestroy.
		static void DestroyNow(Object obj)
		{
			// Children stay in the scene, unlike Unity, which destroys them with their parent.
			GameObject g = obj as GameObject;
			if (g != null && scene.Remove(g))
				Scripts(g).ForEach(script => Send(script, "OnDestroy", null));
			Component c = obj as Component;
			if (c != null && c.gameObject.components.Remove(c) && c is MonoBehaviour)
				Send(c, "OnDestroy", null);
		}

		// Frames until Application.Quit() or the time is up; then every object still in play is destroyed.
		public static void Run(float deltaTime, float seconds)
		{
			for (float time = 0; time < seconds && !Application.quitting; time += deltaTime)
				Frame(deltaTime);
			new List<GameObject>(scene).ForEach(DestroyNow);
		}

		static List<MonoBehaviour> Scripts(GameObject g)
		{
			return g.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			scene.ForEach(g => scripts.AddRange(Scripts(g)));
			return scripts;
		}

		// Overlapping spheres on two objects send OnTrigger* where either is a trigger, else OnCollision*.
		static void Contacts()
		{
			// Any two spheres get messages even with no Rigidbody on either, unlike Unity, which
			// then sends none.
			List<SphereCollider> colliders = new List<SphereCollider>();
			foreach (GameObject g in scene)
				colliders.AddRange(g.components.FindAll(c => c is SphereCollider).ConvertAll(c => (SphereCollider)c));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					SphereCollider a = colliders[i], b = colliders[j];
					float reach = a.radius + b.radius;
					if (a.gameObject != b.gameObject && (a.transform.position - b.transform.position).sqrMagnitude < reach * reach) {
						now.Add((a, b));
						Contact(a, b, touching.Contains((a, b)) ? "Stay" : "Enter");
					}
				}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains((a, b)) && scene.Contains(a.gameObject) && scene.Contains(b.gameObject))
					Contact(a, b, "Exit");
			touching = now;
		}

		static void Contact(Collider a, Collider b, string phase)
		{
			bool trigger = a.isTrigger || b.isTrigger;
			foreach (MonoBehaviour script in Scripts(a.gameObject))
				Send(script, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? b : new Collision { collider = b, transform = b.transform });
			foreach (MonoBehaviour script in Scripts(b.gameObject))
				Send(script, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? a : new Collision { collider = a, transform = a.transform });
		}

		// A message is found by name, public or not, and called with the argument or without it as it is written.
		static void Send(Component script, string message, object argument)
		{
			for (Type type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType) {
				MethodInfo method = type.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (method != null) {
					method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { argument });
					return;
				}
			}
		}
	}
}
