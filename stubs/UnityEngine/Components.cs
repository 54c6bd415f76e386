// Stand-in for the Unity engine, not Unity's code: cameras, GUI, navigation, animation, sound and
// physics, each reduced to what src/ calls. Nothing is drawn; colliders are spheres.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		/// <summary>Perspective projection of a world point to pixels, y counting up from the bottom.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var seen = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var pixels = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) / seen.z;
			return new Vector3(Screen.width / 2f + seen.x * pixels, Screen.height / 2f + seen.y * pixels, seen.z);
		}
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;

		/// <summary>The pixel inset moved by the object's position x and y, as fractions of the screen.</summary>
		public Rect GetScreenRect()
		{
			var at = transform.position;
			return new Rect(at.x * Screen.width + pixelInset.x, at.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector2 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
	}

	public class GUIStyle
	{
		public float fixedWidth, fixedHeight;
	}

	public class GUISkin : Object
	{
		public GUIStyle verticalSlider = new GUIStyle(), verticalSliderThumb = new GUIStyle();

		public GUIStyle GetStyle(string styleName)
		{
			return string.Equals(styleName, "verticalSliderThumb", StringComparison.OrdinalIgnoreCase) ? verticalSliderThumb : verticalSlider;
		}
	}

	public static class GUI
	{
		/// <summary>While touch 0 is inside the rect (GUI y counts from the top) the value follows its
		/// height from topValue to bottomValue; else it stays.</summary>
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
		{
			if (Input.touchCount == 0)
				return value;
			var touch = Input.GetTouch(0).position;
			var point = new Vector2(touch.x, Screen.height - touch.y);
			return position.Contains(point) ? topValue + (point.y - position.y) / position.height * (bottomValue - topValue) : value;
		}
	}

	/// <summary>While enabled it walks straight to its destination at speed.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, acceleration = 8;
		public Vector3? destination;

		public void SetDestination(Vector3 target) { destination = target; }

		internal override void Tick()
		{
			if (!enabled || destination == null)
				return;
			var way = destination.Value - transform.position;
			var step = speed * Time.deltaTime;
			transform.position = step >= way.magnitude ? destination.Value : transform.position + way.normalized * step;
		}
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal override void Tick() { transform.position += velocity * Time.deltaTime; }
	}

	/// <summary>A sphere of the radius around its object.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public readonly Collider collider;
		public Collision(Collider collider) { this.collider = collider; }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest active collider on the ray within the distance; one that holds the
		/// origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			var heading = direction.normalized;
			foreach (var c in Engine.Colliders())
			{
				var toCentre = c.transform.position - origin;
				var along = Vector3.Dot(toCentre, heading);
				var offAxis = Vector3.Dot(toCentre, toCentre) - along * along;
				if (toCentre.magnitude <= c.radius || along < 0 || offAxis > c.radius * c.radius)
					continue;
				var entry = along - (float)Math.Sqrt(c.radius * c.radius - offAxis);
				if (entry < distance)
				{
					distance = entry;
					hitInfo = new RaycastHit { point = origin + heading * entry, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}
}
