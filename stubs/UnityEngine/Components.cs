// A stand-in for the Unity engine: the camera, GUI, art, sound, particle and collider pieces that
// the game's scripts call. Art and sound are blank placeholders with a name; a sound played is
// written on standard output, and what OnGUI draws is recorded for the host to show.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	//a plain top-down projection centred on the camera's position
	public class Camera : Behaviour
	{
		//screen pixels per world unit
		const float Scale = 16f;

		public static Camera mainCamera
		{
			get
			{
				foreach(GameObject go in Engine.scene)
				{
					Camera camera = go.GetComponent<Camera>();
					if(camera)
					{
						return camera;
					}
				}
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) * Scale + Screen.width / 2f, (position.z - c.z) * Scale + Screen.height / 2f, c.y - position.y);
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			return ScreenToViewportPoint(WorldToScreenPoint(position));
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}
	}

	public static class GUI
	{
		//what OnGUI drew in the last frame: texture name and rect
		public static List<Tuple<string, Rect>> draws = new List<Tuple<string, Rect>>();

		public static void DrawTexture(Rect position, Texture image)
		{
			draws.Add(Tuple.Create(image.name, position));
		}
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public TextAnchor anchor;
		public Material material = new Material();
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		Material _material;
		bool _ownMaterial;

		//the first get gives this renderer its own copy
		public Material material
		{
			get
			{
				if(!_ownMaterial && _material != null)
				{
					_material = new Material { name = _material.name, color = _material.color };
					_ownMaterial = true;
				}
				return _material;
			}
			set
			{
				_material = value;
				_ownMaterial = false;
			}
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	//the speaker's stand-in
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound " + clip.name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Console.WriteLine("sound " + clip.name);
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		public bool playOnAwake;
		bool _playing;
		float _time;

		public bool isPlaying { get { return _playing; } }

		public void Play()
		{
			if(!_playing)
			{
				_time = 0;
			}
			_playing = true;
		}

		public void Stop()
		{
			_playing = false;
		}

		//no particles are drawn, so there are none to clear
		public void Clear()
		{
		}

		//a non-looping system stops when its duration has passed
		internal void Advance()
		{
			if(_playing && !loop)
			{
				_time += Time.deltaTime;
				_playing = _time < duration;
			}
		}
	}

	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}
}
