// A stand-in for the Unity engine (no rendering, no sound, no physics but trigger overlaps):
// objects, components and the scene they live in, as the game's scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		//set when the object is destroyed at the end of a frame
		internal bool _destroyed;

		internal virtual bool IsDestroyed()
		{
			return _destroyed;
		}

		//a destroyed object, or a component of a destroyed GameObject, counts as null
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.IsDestroyed();
		}

		public static bool operator ==(Object a, Object b)
		{
			if(!a || !b)
			{
				return !a && !b;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		//clones a GameObject (or a component's GameObject) into the scene, each component copied field for field
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if(ReferenceEquals(original, null))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach(Component c in source._components)
			{
				if(!(c is Transform))
				{
					Component copy = (Component)c.MemberwiseClone();
					copy.gameObject = clone;
					copy._started = false;
					clone._components.Add(copy);
				}
			}
			return clone;
		}

		//the object goes at the end of the frame
		public static void Destroy(Object obj)
		{
			if(obj is GameObject)
			{
				Engine._destroyQueue.Add((GameObject)obj);
			}
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target)._keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		//kept when a level loads
		internal bool _keep;
		public Transform transform;

		//a prefab is made outside the scene: it gets no messages and Find does not see it
		public GameObject(string name, bool prefab = false)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if(!prefab)
			{
				Engine.scene.Add(this);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(go => go && go.name == name);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach(Component c in _components)
			{
				if(c is T)
				{
					return (T)c;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			_components.Add(c);
			return c;
		}

		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		//Start has been sent (or, for a particle system, play on awake done)
		internal bool _started;

		internal override bool IsDestroyed()
		{
			return gameObject._destroyed;
		}

		public Transform transform { get { return gameObject.transform; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		//runs the routine up to its first yield; the engine resumes it each frame
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Routine { _owner = this, _steps = routine });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		//moves along the object's own axes
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class WaitForSeconds
	{
		internal float _seconds;

		public WaitForSeconds(float seconds)
		{
			_seconds = seconds;
		}
	}
}
