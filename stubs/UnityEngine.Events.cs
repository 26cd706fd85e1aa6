// Stand-in for the Unity engine's events and scene manager. Unity is a host program and is not
// rebuilt here. The stand-in has no inspector: listeners added with AddListener stand for those set
// in the inspector, and GetPersistentEventCount counts them. SceneManager.LoadScene raises
// sceneLoaded and destroys nothing.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>
	/// A callback with no arguments.
	/// </summary>
	public delegate void UnityAction();

	/// <summary>
	/// A callback with two arguments.
	/// </summary>
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>
	/// A list of listeners, called together.
	/// </summary>
	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		/// <summary>
		/// Adds a listener; it stands for one set in the inspector.
		/// </summary>
		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		/// <summary>
		/// Calls every listener.
		/// </summary>
		public void Invoke()
		{
			foreach (UnityAction listener in listeners.ToArray())
				listener();
		}

		/// <summary>
		/// How many listeners were added.
		/// </summary>
		public int GetPersistentEventCount()
		{
			return listeners.Count;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	using UnityEngine.Events;

	/// <summary>
	/// A loaded scene.
	/// </summary>
	public struct Scene
	{
	}

	/// <summary>
	/// How a scene is loaded.
	/// </summary>
	public enum LoadSceneMode
	{
		/// <summary>
		/// In place of the loaded scenes.
		/// </summary>
		Single
	}

	/// <summary>
	/// Loads scenes.
	/// </summary>
	public static class SceneManager
	{
		/// <summary>
		/// Raised when a scene has loaded.
		/// </summary>
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>
		/// Loads the named scene: raises sceneLoaded and destroys nothing.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			if (sceneLoaded != null)
				sceneLoaded(new Scene(), LoadSceneMode.Single);
		}
	}
}
