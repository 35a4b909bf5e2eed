// A stand-in for the Unity engine, which cannot run here: objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		virtual public string name { get { return objectName; } set { objectName = value; } }

		// A GameObject is cloned; for a component, its GameObject is cloned and the clone's matching component returned.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Component component = original as Component;
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.components.Clear();
			foreach (Component c in source.components) {
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				// Copies public fields only, each list into a new list of the same items, and
				// leaves references to the source's own components pointing at the source, unlike
				// Unity, which also copies serialized private fields and repoints such references
				// to the clone.
				foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = field.GetValue(c);
					IList list = value as IList;
					if (list != null) {
						IList fresh = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in list)
							fresh.Add(item);
						value = fresh;
					}
					field.SetValue(copy, value);
				}
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Player.scene.Add(clone);
			return component != null ? clone.components[source.components.IndexOf(component)] : clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			Player.destroyed.Add(obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		override public string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public Component GetComponent(string type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Player.scene.Find(g => g.tag == tag);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// A plain field here: unlike in Unity, setting it does not make the child follow its
		/// parent.
		/// </summary>
		public Transform parent;
		public Vector3 forward { get { return rotation * Vector3.forward; } }
	}
}
