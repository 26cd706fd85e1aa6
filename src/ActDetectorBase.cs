using UnityEngine;
using UnityEngine.Events;

namespace CodeStage.AntiCheat.Detectors
{
	/// <summary>
	/// Base class of the detectors: the shared holder object, the inspector settings, the detection
	/// callback and listeners, and the start, pause and resume that follow the component's life.
	/// </summary>
	public abstract class ActDetectorBase : MonoBehaviour
	{
		/// <summary>
		/// Shared holder object that detectors started from code are added to.
		/// </summary>
		protected static GameObject rootGo;

		#region inspector members
		/// <summary>
		/// Keep the detector alive when a new scene loads?
		/// </summary>
		public bool persist;

		/// <summary>
		/// Start detection by itself, with the detection listeners, when placed in a scene?
		/// </summary>
		public bool autoStart = true;

		/// <summary>
		/// Detection listeners set in the inspector, notified on detection.
		/// </summary>
		public UnityEvent detectionListeners = new UnityEvent();
		#endregion

		/// <summary>
		/// Detection has been started.
		/// </summary>
		protected bool started;

		/// <summary>
		/// Detection is running: started, and neither paused nor stopped.
		/// </summary>
		protected bool isRunning;

		/// <summary>
		/// Callback passed to StartDetection, called on detection.
		/// </summary>
		protected UnityAction detectionEvent;

		/// <summary>
		/// Whether detectionListeners has listeners, read afresh each time.
		/// </summary>
		protected bool detectionEventHasListener
		{
			get { return detectionListeners.GetPersistentEventCount() > 0; }
		}

		#region unity methods
		private void Start()
		{
			if (autoStart && !started)
				StartDetectionAutomatically();
		}

		private void OnEnable()
		{
			if (started)
				ResumeDetector();
		}

		private void OnDisable()
		{
			if (started)
				PauseDetector();
		}

		/// <summary>
		/// Frees what the base holds, which is no object of its own.
		/// </summary>
		protected virtual void OnDestroy()
		{
		}
		#endregion

		/// <summary>
		/// True when no other detector of this kind runs, and then marks a persistent detector to
		/// survive scene loads; otherwise warns and returns false, and this one stays an extra copy.
		/// </summary>
		/// <param name="instance">The running instance, if any.</param>
		/// <param name="detectorName">Name of the detector, for the warning.</param>
		protected bool CheckForProtectionUp(ActDetectorBase instance, string detectorName)
		{
			if (instance == null || instance == this)
			{
				if (persist)
					DontDestroyOnLoad(gameObject);

				return true;
			}

			Debug.LogWarning(detectorName + ": another instance already runs, so this one is an extra copy.", this);
			return false;
		}

		/// <summary>
		/// Notifies the callback and the listeners, then stops detection.
		/// </summary>
		protected void Detect()
		{
			if (detectionEvent != null)
				detectionEvent();

			if (detectionEventHasListener)
				detectionListeners.Invoke();

			StopDetectionInternal();
		}

		/// <summary>
		/// Stops detection and destroys the component.
		/// </summary>
		protected virtual void DisposeInternal()
		{
			StopDetectionInternal();
			Destroy(this);
		}

		/// <summary>
		/// Starts detection with the listeners set in the inspector.
		/// </summary>
		protected abstract void StartDetectionAutomatically();

		/// <summary>
		/// Pauses detection while the component is disabled.
		/// </summary>
		protected abstract void PauseDetector();

		/// <summary>
		/// Resumes detection when the component is enabled again.
		/// </summary>
		protected abstract void ResumeDetector();

		/// <summary>
		/// Stops detection and clears the callback.
		/// </summary>
		protected abstract void StopDetectionInternal();
	}
}
