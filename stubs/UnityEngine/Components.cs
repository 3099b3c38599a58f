// Stand-in for the Unity engine's built-in components and assets, with only the members the game's scripts call.
// There is no renderer and no sound device: textures, sprites, the movie and audio clips are blank placeholders,
// drawing and playing only set state.
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

		// An orthographic camera: screen pixels to world units around the camera's position.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float unit = 2 * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) * unit, c.y + (position.y - Screen.height / 2f) * unit, c.z + position.z);
		}
	}

	public class Canvas : Behaviour { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	// Blank placeholder for the intro video: still loading on its first frames, ready a tenth of a second after it is made, plays nothing.
	public class MovieTexture : Texture
	{
		readonly float made = Time.time;
		public bool isReadyToPlay => Time.time >= made + 0.1f;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public enum ScaleMode { ScaleToFit }

	public static class GUI
	{
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}

	public enum CursorMode { ForceSoftware }

	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	// Blank placeholder sprite, one unit square.
	public class Sprite : Object
	{
		public Bounds bounds = new Bounds { size = new Vector3(1, 1, 0) };
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public class ShapeModule { public Vector3 box; }
		public class EmissionModule { }

		public ShapeModule shape = new ShapeModule();
		public EmissionModule emission = new EmissionModule();

		public void Stop() { }
		public void Simulate(float t) { }
		public void Play() { }
	}

	public enum ForceMode2D { Force, Impulse }

	// A body of mass 1.
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float drag;
		internal Vector2 force;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			if (mode == ForceMode2D.Impulse) velocity += force;
			else this.force += force;
		}
	}

	public class CircleCollider2D : Behaviour
	{
		public float radius = 0.5f;
	}

	public class DistanceJoint2D : Behaviour
	{
		public Vector2 connectedAnchor;
		public bool autoConfigureDistance = true;
		public float distance = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	// Every resource is a blank placeholder named by its path.
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object, new() => new T { name = path };
	}
}
