// Stand-in for the Unity engine's components and services: plain values where the engine would
// render, play sound or simulate bodies; Physics.Raycast hits the BoxColliders of active objects.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class WheelCollider : Collider
	{
		public float rpm, radius, suspensionDistance;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator LayerMask (int value) => new LayerMask { value = value };
	}

	public static class Physics
	{
		/// <summary>Finds the nearest box of `size` around an active object's position on a layer of the mask.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default;
			var d = direction / direction.magnitude;
			bool found = false;
			foreach (var box in Object.FindObjectsOfType<BoxCollider> ().Where (b => b.enabled && ((1 << b.gameObject.layer) & layerMask) != 0)) {
				var low = box.transform.position - box.size / 2f;
				var high = low + box.size;
				float near = 0f, far = maxDistance;
				for (int i = 0; i < 3; i++) {
					float t1 = (low[i] - origin[i]) / d[i], t2 = (high[i] - origin[i]) / d[i];
					near = Math.Max (near, Math.Min (t1, t2));
					far = Math.Min (far, Math.Max (t1, t2));
				}
				if (near <= far) {
					maxDistance = near;
					hitInfo.point = origin + d * near;
					found = true;
				}
			}
			return found;
		}
	}

	public enum ForceMode { VelocityChange }

	/// <summary>No physics runs here: forces are taken and left without effect.</summary>
	public class Rigidbody : Component
	{
		public Vector3 position => transform.position;
		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) { }
		public void AddTorque (Vector3 torque, ForceMode mode) { }
	}

	public class AudioClip : Object
	{
	}

	/// <summary>No sound device here: a clip is taken and not heard.</summary>
	public class AudioSource : Component
	{
		public bool mute;
		public void PlayOneShot (AudioClip clip) { }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () => isPlaying = true;
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		/// <summary>No browser here: the address is written to the console.</summary>
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
	}
}
