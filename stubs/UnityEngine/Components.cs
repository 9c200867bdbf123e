// Stand-in for the Unity engine: the built-in components the scripts use (camera, audio,
// renderers, 2D colliders) and the assets they point at. Nothing is drawn or heard; a one-shot
// sound writes a line naming the clip and its volume.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		[NonSerialized] float fixedAspect;

		/// <summary>Width over height: the screen's until a script sets it.</summary>
		public float aspect
		{
			get { return fixedAspect > 0 ? fixedAspect : Screen.width / (float)Screen.height; }
			set { fixedAspect = value; }
		}

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.objects)
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.CompareTag("MainCamera") && go.activeInHierarchy)
						return camera;
				}
				return null;
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		public void Play()
		{
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "Sound: {0} at volume {1:0.##}", clip == null ? "none" : clip.name, volume));
		}
	}

	public class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class Renderer : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth = 1f;
		public float endWidth = 1f;
	}

	/// <summary>A 2D trigger area; Host tells the scripts when two enabled ones start to overlap.</summary>
	public abstract class Collider2D : Behaviour
	{
		internal abstract void Bounds(out Vector2 min, out Vector2 max);

		internal Vector2 Scale
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				return new Vector2(Math.Abs(scale.x), Math.Abs(scale.y));
			}
		}

		internal Vector2 Offset(Vector2 offset)
		{
			Vector2 scale = Scale;
			return (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;

		internal override void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector2 middle = Offset(center);
			Vector2 half = new Vector2(size.x * Scale.x / 2, size.y * Scale.y / 2);
			min = middle - half;
			max = middle + half;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal float WorldRadius
		{
			get { return radius * Math.Max(Scale.x, Scale.y); }
		}

		internal override void Bounds(out Vector2 min, out Vector2 max)
		{
			Vector2 middle = transform.position;
			min = middle - Vector2.one * WorldRadius;
			max = middle + Vector2.one * WorldRadius;
		}
	}

	/// <summary>Overlaps by the bounds of its points.</summary>
	public class PolygonCollider2D : Collider2D
	{
		public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };

		internal override void Bounds(out Vector2 min, out Vector2 max)
		{
			min = new Vector2(float.MaxValue, float.MaxValue);
			max = new Vector2(float.MinValue, float.MinValue);
			foreach (Vector2 point in points)
			{
				Vector2 world = Offset(point);
				min = new Vector2(Math.Min(min.x, world.x), Math.Min(min.y, world.y));
				max = new Vector2(Math.Max(max.x, world.x), Math.Max(max.y, world.y));
			}
		}
	}
}
