// Stand-in for the Unity engine: audio, rendering, GUI, particles and animation are plain holders of
// the values the scripts set; PlayOneShot names its clip in the output. Cameras map the screen to the
// world orthographically.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public bool loop;

		/// <summary>
		/// Stop does nothing here, while in Unity it halts the source's playback.
		/// </summary>
		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1);
		}

		/// <summary>
		/// volumeScale and the source's volume are ignored, and the clip's name is only printed,
		/// where Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Engine.Print("Sound: " + (clip ? clip.name : "none"));
		}
	}

	public class Texture : Object
	{
		public int width = 1;
		public int height = 1;
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector3[] normals;
		public Vector2[] uv;
		public int[] triangles;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();

		/// <summary>
		/// The getter returns the shared material itself, so a change reaches every renderer that
		/// shares it. Unity's material getter gives this renderer its own copy on first use.
		/// </summary>
		public Material material
		{
			get { return sharedMaterial; }
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		public string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name))
				{
					states[name] = new AnimationState();
				}
				return states[name];
			}
		}

		/// <summary>
		/// fadeLength is ignored and the switch happens at once, where Unity blends over fadeLength
		/// seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			playing = animation;
		}
	}

	public class TextAsset : Object
	{
		public string text = "";
		public byte[] bytes = new byte[0];

		/// <summary>The host makes one from a file's bytes.</summary>
		public static TextAsset FromBytes(string name, byte[] data)
		{
			TextAsset asset = new TextAsset();
			asset.name = name;
			asset.bytes = data;
			asset.text = Encoding.UTF8.GetString(data);
			return asset;
		}
	}

	public class GUIElement : Behaviour
	{
		// Its screen rectangle: the transform's position in the viewport, plus the inset in pixels.
		internal virtual Rect ScreenRect()
		{
			return new Rect(0, 0, 0, 0);
		}

		public bool HitTest(Vector3 screenPosition)
		{
			return ScreenRect().Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		internal override Rect ScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c && c.enabled)
					{
						return c;
					}
				}
				return null;
			}
		}

		public static Camera mainCamera
		{
			get { return main; }
		}

		public float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// The mapping is always orthographic, whatever the orthographic field holds, unlike a
		/// perspective camera in Unity.
		/// </summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float height = 2 * orthographicSize;
			return transform.position + transform.right * ((position.x - 0.5f) * height * aspect) + transform.up * ((position.y - 0.5f) * height) + transform.forward * position.z;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			float height = 2 * orthographicSize;
			Vector3 d = position - transform.position;
			return new Vector3(Vector3.Dot(d, transform.right) / (height * aspect) + 0.5f, Vector3.Dot(d, transform.up) / height + 0.5f, Vector3.Dot(d, transform.forward));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 0)), transform.forward);
		}

		// The object under a screen point: a GUI texture that holds it, else the nearest collider that a
		// camera's ray hits, cameras of greater depth first.
		internal static GameObject ObjectAt(Vector3 screenPosition)
		{
			List<Camera> cameras = new List<Camera>();
			foreach (Object o in FindObjectsOfType(typeof(GUIElement)))
			{
				GUIElement element = (GUIElement)o;
				if (element.enabled && element.HitTest(screenPosition))
				{
					return element.gameObject;
				}
			}
			foreach (Object o in FindObjectsOfType(typeof(Camera)))
			{
				if (((Camera)o).enabled)
				{
					cameras.Add((Camera)o);
				}
			}
			cameras.Sort((a, b) => b.depth.CompareTo(a.depth));
			foreach (Camera c in cameras)
			{
				RaycastHit hit;
				if (Physics.Raycast(c.ScreenPointToRay(screenPosition), out hit))
				{
					return hit.collider.gameObject;
				}
			}
			return null;
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	// k.cs imports this namespace and uses none of it.
	public enum TimeScope
	{
		Today,
		Week,
		AllTime
	}
}
