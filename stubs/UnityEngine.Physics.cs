// Stand-in for the Unity engine's physics: layers, raycasts, Rigidbody, CharacterController and the
// colliders. Unity is a host program and is not rebuilt here: there is no physics scene, nothing
// collides and a raycast hits nothing. Engine moves each Rigidbody by its velocity at every physics
// step, and CharacterController.Move moves its object by the motion given, so to the detector this is
// a world whose walls can be walked through.
namespace UnityEngine
{
	/// <summary>
	/// Layer lookups over Unity's built-in layer names.
	/// </summary>
	public static class LayerMask
	{
		/// <summary>
		/// The layer of that name, or -1.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default":
					return 0;
				case "TransparentFX":
					return 1;
				case "Ignore Raycast":
					return 2;
				case "Water":
					return 4;
				case "UI":
					return 5;
				default:
					return -1;
			}
		}

		/// <summary>
		/// The mask of the named layers; names of no layer add nothing.
		/// </summary>
		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string layerName in layerNames)
			{
				int layer = NameToLayer(layerName);
				if (layer >= 0)
					mask |= 1 << layer;
			}

			return mask;
		}
	}

	/// <summary>
	/// What a ray hit.
	/// </summary>
	public struct RaycastHit
	{
	}

	/// <summary>
	/// Queries of the physics scene.
	/// </summary>
	public static class Physics
	{
		/// <summary>
		/// Casts a ray and returns how many colliders it hit: none, as there is no physics scene.
		/// </summary>
		public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance, int layerMask)
		{
			return 0;
		}
	}

	/// <summary>
	/// A body that Engine moves by its velocity at every physics step.
	/// </summary>
	public sealed class Rigidbody : Component
	{
		/// <summary>
		/// Units per second, in world space.
		/// </summary>
		public Vector3 velocity;

		/// <summary>
		/// Turn rate; nothing turns here.
		/// </summary>
		public Vector3 angularVelocity;

		/// <summary>
		/// Whether gravity acts; no force acts here.
		/// </summary>
		public bool useGravity = true;

		/// <summary>
		/// The body's rotation.
		/// </summary>
		public Quaternion rotation
		{
			get { return transform.localRotation; }
			set { transform.localRotation = value; }
		}
	}

	/// <summary>
	/// A capsule moved only by Move.
	/// </summary>
	public sealed class CharacterController : Component
	{
		/// <summary>
		/// Moves the object by the motion given, in world space.
		/// </summary>
		public void Move(Vector3 motion)
		{
			transform.Move(motion);
		}
	}

	/// <summary>
	/// A capsule-shaped collider.
	/// </summary>
	public sealed class CapsuleCollider : Component
	{
		/// <summary>
		/// The capsule's height.
		/// </summary>
		public float height = 2f;
	}

	/// <summary>
	/// A box-shaped collider.
	/// </summary>
	public sealed class BoxCollider : Component
	{
	}

	/// <summary>
	/// A mesh-shaped collider.
	/// </summary>
	public sealed class MeshCollider : Component
	{
	}
}
