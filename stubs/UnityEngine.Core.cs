// Stand-in for the Unity engine's core: objects, components, behaviours, their messages, Invoke and
// coroutines, and Engine, the host's frame loop. Unity is a host program and is not rebuilt here: this
// plain stand-in holds only what the detector calls, so that it builds and runs outside Unity.
// Time is simulated: Engine.Run plays 60 frames a second with physics steps of 0.02 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base class of all that the engine owns. A destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		/// <summary>
		/// The object's name.
		/// </summary>
		public string name;

		internal bool destroyed;

		/// <summary>
		/// Destroys the object at once; what is already destroyed is left alone.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null)
				return;

			obj.destroyed = true;
			obj.OnDestroyed();
		}

		/// <summary>
		/// Keeps the object over scene loads. Scene loads here destroy nothing, so there is nothing to do.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		internal virtual void OnDestroyed()
		{
		}

		/// <summary>
		/// Two references to one object are equal; null equals a destroyed object.
		/// </summary>
		public static bool operator ==(Object x, Object y)
		{
			if (ReferenceEquals(x, y))
				return true;

			if (ReferenceEquals(x, null))
				return y.destroyed;

			return ReferenceEquals(y, null) && x.destroyed;
		}

		/// <summary>
		/// The opposite of ==.
		/// </summary>
		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		/// <summary>
		/// True for an object that exists and is not destroyed.
		/// </summary>
		public static implicit operator bool(Object exists)
		{
			return exists != null;
		}

		/// <inheritdoc />
		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	/// <summary>
	/// An object in the world: a transform and the components added to it.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		/// <summary>
		/// Makes a new object with a transform and the given name.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		/// <summary>
		/// The object's transform.
		/// </summary>
		public Transform transform { get; private set; }

		/// <summary>
		/// The object's layer.
		/// </summary>
		public int layer;

		/// <summary>
		/// Objects are never deactivated here, so this is always true.
		/// </summary>
		public bool activeSelf
		{
			get { return true; }
		}

		/// <summary>
		/// Adds a component, even one with a private constructor; a MonoBehaviour gets Awake and then OnEnable at once.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			Engine.components.Add(component);

			Behaviour behaviour = component as Behaviour;
			if (behaviour != null)
			{
				behaviour.Send("Awake");
				if (behaviour.enabled && !behaviour.destroyed)
					behaviour.Send("OnEnable");
			}

			return component;
		}

		/// <summary>
		/// The first component of type T, or null.
		/// </summary>
		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Makes an object with a MeshFilter, a MeshRenderer and a collider: a BoxCollider for the cube, a MeshCollider for the others.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject primitive = new GameObject(type.ToString());
			primitive.AddComponent<MeshFilter>();
			primitive.AddComponent<MeshRenderer>();

			if (type == PrimitiveType.Cube)
				primitive.AddComponent<BoxCollider>();
			else
				primitive.AddComponent<MeshCollider>();

			return primitive;
		}

		internal override void OnDestroyed()
		{
			Engine.objects.Remove(this);

			foreach (Component component in components.ToArray())
				Destroy(component);

			foreach (GameObject child in Engine.objects.ToArray())
			{
				if (child.transform.parent == transform)
					Destroy(child);
			}

			transform.destroyed = true;
		}
	}

	/// <summary>
	/// Base class of what is added to a GameObject.
	/// </summary>
	public class Component : Object
	{
		/// <summary>
		/// The object this component is added to.
		/// </summary>
		public GameObject gameObject { get; internal set; }

		/// <summary>
		/// The transform of the object this component is added to.
		/// </summary>
		public Transform transform
		{
			get { return gameObject.transform; }
		}

		internal override void OnDestroyed()
		{
			gameObject.components.Remove(this);
			Engine.components.Remove(this);
		}
	}

	/// <summary>
	/// A component that can be switched on and off.
	/// </summary>
	public class Behaviour : Component
	{
		private bool isEnabled = true;

		/// <summary>
		/// Whether the component is on; a change calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (value == isEnabled)
					return;

				isEnabled = value;
				if (!destroyed)
					Send(value ? "OnEnable" : "OnDisable");
			}
		}

		internal virtual void Send(string message)
		{
		}
	}

	/// <summary>
	/// Base class of scripts: message methods are found by name, private ones too.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool startCalled;

		/// <summary>
		/// Calls the named method after the given seconds; logs an error when the class has no such method.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			MethodInfo method = FindMethod(methodName);
			if (method == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}

			Engine.invokes.Add(new Engine.Call { owner = this, name = methodName, method = method, due = Engine.time + time });
		}

		/// <summary>
		/// Cancels the pending calls of the named method.
		/// </summary>
		public void CancelInvoke(string methodName)
		{
			Engine.invokes.RemoveAll(call => call.owner == this && call.name == methodName);
		}

		/// <summary>
		/// Runs the routine at once up to its first yield, then on from frame to frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(new Engine.Routine { owner = this, body = routine });
		}

		/// <summary>
		/// Stops every routine this behaviour started.
		/// </summary>
		public void StopAllCoroutines()
		{
			Engine.routines.RemoveAll(routine => routine.owner == this);
		}

		internal override void Send(string message)
		{
			Call(FindMethod(message));
		}

		internal void Call(MethodInfo method)
		{
			if (method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		private MethodInfo FindMethod(string methodName)
		{
			// The class itself, or else the nearest base class that declares the method.
			for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null)
					return method;
			}

			return null;
		}

		internal override void OnDestroyed()
		{
			if (enabled)
				Send("OnDisable");

			Send("OnDestroy");
			StopAllCoroutines();
			Engine.invokes.RemoveAll(call => call.owner == this);
			base.OnDestroyed();
		}
	}

	/// <summary>
	/// Position, rotation and scale, and the parent they are relative to. Scale plays no part in positions here.
	/// </summary>
	public sealed class Transform : Component
	{
		internal Transform()
		{
		}

		/// <summary>
		/// The transform this one is relative to, or null.
		/// </summary>
		public Transform parent;

		/// <summary>
		/// Position relative to the parent.
		/// </summary>
		public Vector3 localPosition;

		/// <summary>
		/// Rotation relative to the parent.
		/// </summary>
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// Scale relative to the parent.
		/// </summary>
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		/// <summary>
		/// Position in the world.
		/// </summary>
		public Vector3 position
		{
			get
			{
				if (parent == null)
					return localPosition;

				Vector3 origin = parent.position;
				Vector3 offset = parent.TransformDirection(localPosition);
				return new Vector3(origin.x + offset.x, origin.y + offset.y, origin.z + offset.z);
			}
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}

				Vector3 origin = parent.position;
				localPosition = parent.InverseTransformDirection(new Vector3(value.x - origin.x, value.y - origin.y, value.z - origin.z));
			}
		}

		/// <summary>
		/// Turns a direction from this transform's space into world space.
		/// </summary>
		public Vector3 TransformDirection(Vector3 direction)
		{
			Vector3 turned = Rotate(localRotation, direction, 1f);
			return parent == null ? turned : parent.TransformDirection(turned);
		}

		internal void Move(Vector3 motion)
		{
			Vector3 from = position;
			position = new Vector3(from.x + motion.x, from.y + motion.y, from.z + motion.z);
		}

		private Vector3 InverseTransformDirection(Vector3 direction)
		{
			if (parent != null)
				direction = parent.InverseTransformDirection(direction);

			return Rotate(localRotation, direction, -1f);
		}

		private static Vector3 Rotate(Quaternion q, Vector3 v, float sign)
		{
			// v + w t + q x t, with t = 2 (q x v); sign -1 turns by the inverse rotation.
			float x = q.x * sign, y = q.y * sign, z = q.z * sign;
			float tx = 2f * (y * v.z - z * v.y);
			float ty = 2f * (z * v.x - x * v.z);
			float tz = 2f * (x * v.y - y * v.x);
			return new Vector3(v.x + q.w * tx + y * tz - z * ty, v.y + q.w * ty + z * tx - x * tz, v.z + q.w * tz + x * ty - y * tx);
		}
	}

	/// <summary>
	/// Yielded by a coroutine to go on at the end of the frame.
	/// </summary>
	public sealed class WaitForEndOfFrame
	{
	}

	/// <summary>
	/// Logging, printed on the console.
	/// </summary>
	public static class Debug
	{
		/// <summary>
		/// Prints an error.
		/// </summary>
		public static void LogError(object message, Object context = null)
		{
			Console.WriteLine("Error: " + message);
		}

		/// <summary>
		/// Prints a warning.
		/// </summary>
		public static void LogWarning(object message, Object context = null)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	/// <summary>
	/// The running application.
	/// </summary>
	public static class Application
	{
		/// <summary>
		/// Always true: the stand-in is always in play mode.
		/// </summary>
		public static bool isPlaying
		{
			get { return true; }
		}
	}

	/// <summary>
	/// Random numbers.
	/// </summary>
	public static class Random
	{
		private static readonly System.Random generator = new System.Random();

		/// <summary>
		/// A whole number from min, up to but not including max.
		/// </summary>
		public static int Range(int minInclusive, int maxExclusive)
		{
			return generator.Next(minInclusive, maxExclusive);
		}

		/// <summary>
		/// A number from min to max.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive)
		{
			return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
		}
	}

	/// <summary>
	/// The host's part, for which Unity's API has no member: plays frames of simulated time.
	/// </summary>
	public static class Engine
	{
		private const int FRAMES_PER_SECOND = 60;
		private const double PHYSICS_STEP = 0.02;
		private const double EPSILON = 1e-9;

		internal sealed class Call
		{
			public MonoBehaviour owner;
			public string name;
			public MethodInfo method;
			public double due;
		}

		internal sealed class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public bool atEndOfFrame;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static double time;
		private static int frame;
		private static int physicsSteps;
		private static bool frameEnded = true;

		/// <summary>
		/// Runs the given simulated seconds, frame by frame: Start where due, the due FixedUpdate steps with the physics step, Update, the due invokes, the coroutines, then the end of the frame.
		/// </summary>
		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds * FRAMES_PER_SECOND); frames > 0; frames--)
			{
				RunFrame();
			}
		}

		private static void RunFrame()
		{
			frame++;
			frameEnded = false;
			time = (double)frame / FRAMES_PER_SECOND;

			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
			{
				if (!behaviour.startCalled && behaviour.enabled)
				{
					behaviour.startCalled = true;
					behaviour.Send("Start");
				}
			}

			while ((physicsSteps + 1) * PHYSICS_STEP <= time + EPSILON)
			{
				physicsSteps++;
				foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
				{
					if (behaviour.startCalled && behaviour.enabled)
						behaviour.Send("FixedUpdate");
				}

				foreach (Rigidbody body in Live<Rigidbody>())
				{
					body.transform.Move(new Vector3(body.velocity.x * (float)PHYSICS_STEP, body.velocity.y * (float)PHYSICS_STEP, body.velocity.z * (float)PHYSICS_STEP));
				}
			}

			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
			{
				if (behaviour.startCalled && behaviour.enabled)
					behaviour.Send("Update");
			}

			foreach (Call call in invokes.OrderBy(call => call.due).ToArray())
			{
				if (call.due <= time + EPSILON && invokes.Remove(call))
					call.owner.Call(call.method);
			}

			ResumeRoutines(false);
			frameEnded = true;
			ResumeRoutines(true);
		}

		private static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (T component in components.OfType<T>().ToArray())
			{
				if (!component.destroyed)
					yield return component;
			}
		}

		private static void ResumeRoutines(bool atEndOfFrame)
		{
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.atEndOfFrame == atEndOfFrame && routine.frame <= frame && routines.Contains(routine))
					Resume(routine);
			}
		}

		internal static void Resume(Routine routine)
		{
			routines.Remove(routine);
			if (!routine.body.MoveNext() || routine.owner.destroyed)
				return;

			// null waits for the next frame; WaitForEndOfFrame for the end of this one, or of the
			// next when this one has ended.
			routine.atEndOfFrame = routine.body.Current is WaitForEndOfFrame;
			routine.frame = routine.atEndOfFrame && !frameEnded ? frame : frame + 1;
			routines.Add(routine);
		}
	}

	/// <summary>
	/// Adds the component under the given path of the editor's menu.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// Names the menu path.
		/// </summary>
		public AddComponentMenu(string menuName)
		{
		}
	}

	/// <summary>
	/// The page of documentation for a class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class HelpURLAttribute : Attribute
	{
		/// <summary>
		/// Names the page.
		/// </summary>
		public HelpURLAttribute(string url)
		{
		}
	}

	/// <summary>
	/// A field's tooltip in the inspector.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		/// <summary>
		/// Gives the tooltip.
		/// </summary>
		public TooltipAttribute(string tooltip)
		{
		}
	}

	/// <summary>
	/// Serializes a private field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	/// <summary>
	/// A number field's range in the inspector.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		/// <summary>
		/// Gives the range.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}
}
