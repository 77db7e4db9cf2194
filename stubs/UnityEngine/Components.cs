// Stand-in for the Unity engine: assets (textures, sprites, text assets, materials, fonts, clips) and
// the rendering, camera, audio, animation, particle and physics components. No renderer, audio
// device or physics engine is rebuilt: these only hold their values (missing art is a blank object).
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute() { }
		public SpaceAttribute(float height) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			Resize(width, height);
			this.format = format;
		}

		void Resize(int w, int h)
		{
			width = w;
			height = h;
			pixels = new Color[w * h];
		}

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public Color[] GetPixels(int miplevel) { return GetPixels(); }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
		public void Apply() { }

		/// <summary>
		/// Returns the nearest pixel, with u and v clamped to the edges, where Unity blends four
		/// pixels and follows the wrap mode.
		/// </summary>
		public Color GetPixelBilinear(float u, float v)
		{
			int px = Mathf.Clamp((int)(u * width), 0, width - 1), py = Mathf.Clamp((int)(v * height), 0, height - 1);
			return pixels[py * width + px];
		}

		/// <summary>No image codec: the stand-in's own plain encoding (size, then RGBA bytes).</summary>
		public byte[] EncodeToJPG()
		{
			List<byte> data = new List<byte>(Encoding.ASCII.GetBytes("TEX " + width + " " + height + "\n"));
			foreach (Color c in pixels)
				data.AddRange(new[] { (byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255) });
			return data.ToArray();
		}

		public bool LoadImage(byte[] data)
		{
			string head = data.Length > 4 ? Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 32)) : "";
			if (!head.StartsWith("TEX "))
			{
				Resize(8, 8);
				return data.Length > 0;
			}
			string[] size = head.Substring(4, head.IndexOf('\n') - 4).Split(' ');
			Resize(int.Parse(size[0]), int.Parse(size[1]));
			int offset = head.IndexOf('\n') + 1;
			for (int i = 0; i < pixels.Length && offset + i * 4 + 3 < data.Length; i++)
				pixels[i] = new Color(data[offset + i * 4] / 255f, data[offset + i * 4 + 1] / 255f, data[offset + i * 4 + 2] / 255f, data[offset + i * 4 + 3] / 255f);
			return true;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public TextAsset(string text) { bytes = Encoding.UTF8.GetBytes(text); }

		/// <summary>Stand-in control: a text asset read from a file's bytes (the player's scene table).</summary>
		public TextAsset(byte[] bytes) { this.bytes = bytes; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Every name gives a new shader, where Unity returns null for a shader it can't find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Font : Object { }

	public class AudioClip : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Any camera found counts, where Unity wants an enabled one tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		/// <summary>
		/// x and y are always 0.5, where Unity projects the point.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 position) { return new Vector3(0.5f, 0.5f, Vector3.Distance(transform.position, position)); }
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

		public bool applyRootMotion;

		/// <summary>
		/// string.GetHashCode varies from run to run on .NET, so these ids are not stable across
		/// runs as Unity's are.
		/// </summary>
		public static int StringToHash(string name) { return name.GetHashCode(); }

		public void SetBool(string name, bool value) { parameters[StringToHash(name)] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(StringToHash(name), out v) && (bool)v; }
		public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
		public void SetFloat(int id, float value) { parameters[id] = value; }
		public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
		public void SetFloat(int id, float value, float dampTime, float deltaTime) { SetFloat(id, value); }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(StringToHash(name), out v) ? (float)v : 0f; }
		public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
		/// <summary>
		/// nameHash is always 0 here.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() { isPlaying = true; return true; }
	}

	public class ParticleSystem : Component
	{
		public bool loop;
		public float emissionRate;
		public float startSize;
		public bool isPlaying { get; private set; }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { isPlaying = false; }
		public void Simulate(float t, bool withChildren) { }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Bounds bounds;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class CapsuleCollider : Collider
	{
		public float height = 2f;
		public float radius = 0.5f;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public bool isKinematic;
		public Vector3 velocity;
		public RigidbodyConstraints constraints;

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void MovePosition(Vector3 pos) { transform.position = pos; }
		public void AddRelativeForce(Vector3 force) { velocity += transform.rotation * force * Time.deltaTime; }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}
}
