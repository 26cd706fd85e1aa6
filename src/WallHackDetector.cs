/*
 * Runs four self-tests on a set of hidden service objects, which check that physics collisions,
 * raycasts and rendering still behave as set up, and calls Detect once a run of failures for any
 * test exceeds maxFalsePositives. The static StartDetection overloads reach the shared component,
 * creating it through Instance when needed, and call StartDetectionInternal. That method resets
 * the counters and, after the current frame ends, builds the objects with UpdateServiceContainer
 * and then starts each enabled check. The rigidbody and character controller tests push capsules
 * at a box wall and are polled in FixedUpdate and Update. The wireframe test renders a patterned
 * cube into a tiny render texture and compares pixels, and the raycast test casts a short ray at
 * an invisible plane. Timed steps are scheduled with Invoke on encrypted method names and
 * cancelled with CancelInvoke on the same names, so each start method must keep a matching stop
 * method.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace CodeStage.AntiCheat.Detectors
{
	/// <summary>
	/// Detects wall hacks (raycast, rigidbody, character controller, wireframe).
	/// </summary>
	[AddComponentMenu("Code Stage/Anti-Cheat Toolkit/WallHack Detector")]
	[HelpURL("http://codestage.example/uas_files/actk/api/class_code_stage_1_1_anti_cheat_1_1_detectors_1_1_wall_hack_detector.html")]
	public class WallHackDetector : ActDetectorBase
	{
		internal const string COMPONENT_NAME = "WallHack Detector";
		internal const string LOG_PREFIX = "[ACTk] WallHack Detector: ";
		private const string WIREFRAME_SHADER_NAME = "Hidden/ACTk/WallHackTexture";
		/// <summary>
		/// Side of the square pattern texture, in pixels.
		/// </summary>
		private const int SHADER_TEXTURE_SIZE = 4;
		/// <summary>
		/// Side of the square render target and its read-back texture, in pixels.
		/// </summary>
		private const int RENDER_TEXTURE_SIZE = 4;

		#region inspector members
		/// <summary>
		/// Check for the "walk through the walls" kind of cheats made via Rigidbody hacks?
		/// </summary>
		[Tooltip("Check for the \"walk through the walls\" kind of cheats made via Rigidbody hacks?")]
		[SerializeField]
		private bool checkRigidbody = true;
		/// <summary>
		/// Check for the "walk through the walls" kind of cheats made via Character Controller hacks?
		/// </summary>
		[SerializeField]
		[Tooltip("Check for the \"walk through the walls\" kind of cheats made via Character Controller hacks?")]
		private bool checkController = true;
		/// <summary>
		/// Check for the "see through the walls" kind of cheats made via shader or driver hacks (wireframe, color alpha, etc.)?
		/// </summary>
		[SerializeField]
		[Tooltip("Check for the \"see through the walls\" kind of cheats made via shader or driver hacks (wireframe, color alpha, etc.)?")]
		private bool checkWireframe = true;
		/// <summary>
		/// Check for the "shoot through the walls" kind of cheats made via Raycast hacks?
		/// </summary>
		[SerializeField]
		[Tooltip("Check for the \"shoot through the walls\" kind of cheats made via Raycast hacks?")]
		private bool checkRaycast = true;
		/// <summary>
		/// Interval between attempts to detect possible Wireframe-based wall hack, in seconds.
		/// </summary>
		[Range(1f, 60f)]
		public int wireframeInterval = 10;
		/// <summary>
		/// Interval between attempts to detect possible Raycast-based wall hack, in seconds.
		/// </summary>
		[Range(1f, 60f)]
		public int raycastInterval = 10;
		/// <summary>
		/// Max number of false-positive detections allowed before detector will be triggered.
		/// </summary>
		public byte maxFalsePositives = 3;
		/// <summary>
		/// World position of the detector's service objects.
		/// </summary>
		public Vector3 spawnPosition;
		#endregion

		#region public methods
		/// <summary>
		/// Starts detection on currently running instance, with detection listeners set in the inspector.
		/// </summary>
		public static void StartDetection()
		{
			// Reads StaticInstance rather than Instance, so this overload never creates a
			// detector; it only starts one that already exists, using that instance's own
			// inspector values and listeners.
			if (StaticInstance)
			{
				// A null callback here means detection relies on listeners set in the inspector;
				// StartDetectionInternal disables the component if there are none.
				StaticInstance.StartDetectionInternal(null, StaticInstance.spawnPosition, StaticInstance.maxFalsePositives);
			}
			else
			{
				// Logged when no detector exists, because this overload has no callback and no
				// instance to start.
				Debug.LogError(StringEncryptor.Decrypt(new byte[] { 18, 22, 240, 162, 215, 196, 170, 165, 57, 181, 128, 205, 238, 143, 103, 93, 229, 132, 182, 133, 14, 237, 114, 121, 53, 114, 212, 53, 183, 236, 99, 4, 171, 135, 22, 187, 221, 104, 126, 214, 191, 127, 225, 33, 193, 113, 44, 149, 59, 107, 64, 253, 26, 93, 197, 60, 97, 28, 151, 129, 237, 223, 33, 31, 252, 42, 186, 217, 199, 234, 246, 114, 16, 215, 213, 126, 153, 153, 104, 27, 196, 50, 237, 199, 142, 24, 176, 19, 16, 167, 255, 123, 9, 221, 156, 145, 207, 23, 56, 164, 21, 193, 118, 169, 52, 193, 232, 237, 175, 170, 44, 186, 124, 156, 177, 198, 176, 58, 254, 245, 176, 1, 108, 91, 191, 212, 17, 140 }, false));
			}
		}

		/// <summary>
		/// Starts detection with the given detection method, creating the detector if needed.
		/// </summary>
		/// <param name="detectionMethod">Method to call on detection.</param>
		public static void StartDetection(UnityAction detectionMethod)
		{
			// Reading through Instance creates the detector if none exists yet.
			StartDetection(detectionMethod, Instance.spawnPosition);
		}

		/// <summary>
		/// Starts detection with the given detection method and service objects position.
		/// </summary>
		/// <param name="detectionMethod">Method to call on detection.</param>
		/// <param name="spawnPosition">World position of the detector's service objects.</param>
		public static void StartDetection(UnityAction detectionMethod, Vector3 spawnPosition)
		{
			// Reading Instance creates the detector if needed, and its current maxFalsePositives
			// becomes the limit for this start.
			StartDetection(detectionMethod, spawnPosition, Instance.maxFalsePositives);
		}

		/// <summary>
		/// Starts detection with the given detection method, service objects position and false positives limit.
		/// </summary>
		/// <param name="detectionMethod">Method to call on detection.</param>
		/// <param name="spawnPosition">World position of the detector's service objects.</param>
		/// <param name="maxFalsePositives">
		/// Max number of false-positive detections allowed before detector will be triggered.
		/// </param>
		public static void StartDetection(UnityAction detectionMethod, Vector3 spawnPosition, byte maxFalsePositives)
		{
			// Every callback-taking overload ends here, so the instance is created on demand
			// before the shared start logic runs.
			Instance.StartDetectionInternal(detectionMethod, spawnPosition, maxFalsePositives);
		}

		/// <summary>
		/// Stops detection on currently running instance, if any.
		/// </summary>
		public static void StopDetection()
		{
			// Like the parameterless StartDetection, stopping and disposing never create an
			// instance; with no detector present they do nothing.
			if (StaticInstance)
			{
				StaticInstance.StopDetectionInternal();
			}
		}

		/// <summary>
		/// Stops and disposes currently running instance, if any.
		/// </summary>
		public static void Dispose()
		{
			if (StaticInstance)
			{
				StaticInstance.DisposeInternal();
			}
		}
		#endregion

		#region properties
		/// <summary>
		/// Allows to get or set Rigidbody-based WallHack detection state for currently running instance.<br/>
		/// Changes made via property aren't serialized. <br/>
		/// Recommended way is to set detection parameters via Inspector. But in case you really need it, that's the way.
		/// </summary>
		public bool CheckRigidbody
		{
			get { return checkRigidbody; }
			set
			{
				// The new value is ignored outside Play mode or while the component or its
				// GameObject is inactive, so the setter cannot build service objects in those
				// states.
				if (value == checkRigidbody || !Application.isPlaying || !enabled || !gameObject.activeSelf)
					return;

				checkRigidbody = value;

				// Before detection has started, only the flag is stored; InitDetectorCoroutine
				// reads it when the start runs.
				if (!started)
					return;

				// The service objects are rebuilt first so the colliders the rigidbody check needs
				// exist (or are removed) before the check is restarted or stopped.
				UpdateServiceContainer();

				if (checkRigidbody)
					PNRPLPPPNOMMPMP();
				else
					StopRigidbodyCheck();
			}
		}

		/// <summary>
		/// Allows to get or set Character Controller-based WallHack detection state for currently running instance.<br/>
		/// Changes made via property aren't serialized. <br/>
		/// Recommended way is to set detection parameters via Inspector. But in case you really need it, that's the way.
		/// </summary>
		public bool CheckController
		{
			get { return checkController; }
			set
			{
				// Uses the same gates as CheckRigidbody: Play mode, an enabled component and an
				// active GameObject.
				if (value == checkController || !Application.isPlaying || !enabled || !gameObject.activeSelf)
					return;

				checkController = value;

				if (!started)
					return;

				// Rebuilds the shared collider wall first; it is kept while either the rigidbody
				// or the controller check is on.
				UpdateServiceContainer();

				if (checkController)
					MMPOLOLSSSRNONM();
				else
					StopControllerCheck();
			}
		}

		/// <summary>
		/// Allows to get or set Wireframe-based WallHack detection state for currently running instance.<br/>
		/// Changes made via property aren't serialized. <br/>
		/// Recommended way is to set detection parameters via Inspector. But in case you really need it, that's the way.
		/// </summary>
		public bool CheckWireframe
		{
			get { return checkWireframe; }
			set
			{
				// Uses the same gates as the other check properties.
				if (value == checkWireframe || !Application.isPlaying || !enabled || !gameObject.activeSelf)
					return;

				checkWireframe = value;

				if (!started)
					return;

				// Turning the flag on creates the camera, textures and renderers; turning it off
				// removes the camera and renderers.
				UpdateServiceContainer();

				if (checkWireframe)
					StartWireframeCheck();
				else
					StopWireframeCheck();
			}
		}

		/// <summary>
		/// Allows to get or set Raycast-based WallHack detection state for currently running instance.<br/>
		/// Changes made via property aren't serialized. <br/>
		/// Recommended way is to set detection parameters via Inspector. But in case you really need it, that's the way.
		/// </summary>
		public bool CheckRaycast
		{
			get { return checkRaycast; }
			set
			{
				// Uses the same gates as the other check properties.
				if (value == checkRaycast || !Application.isPlaying || !enabled || !gameObject.activeSelf)
					return;

				checkRaycast = value;

				if (!started)
					return;

				// Creates or destroys the invisible plane that the ray must hit.
				UpdateServiceContainer();

				if (checkRaycast)
					StartRaycastCheck();
				else
					StopRaycastCheck();
			}
		}
		#endregion

		#region static
		/// <summary>
		/// Allows access to currently running instance of WallHackDetector, if any.
		/// </summary>
		/// <value>
		/// WallHackDetector instance if any.
		/// </value>
		public static WallHackDetector StaticInstance { get; private set; }

		private const string _WH_DETECTOR_SERVICE_NAME = "[WH Detector Service]";

		private static WallHackDetector Instance
		{
			get
			{
				// Returns the existing detector when there is one; the code below runs only on
				// first use.
				if (StaticInstance != null)
					return StaticInstance;

				// rootGo is reused if it already exists, so a second lazy creation attaches the
				// component to the same GameObject.
				if (rootGo == null)
					rootGo = new GameObject(StringEncryptor.Decrypt(new byte[] { 65, 134, 33, 134, 98, 133, 85, 191, 240, 205, 162, 84, 48, 9, 228, 201, 149, 123, 81, 144, 141, 33, 231, 158, 50, 29, 185, 157, 233, 213, 1, 1, 102, 144, 66, 178, 18, 76, 252, 116, 172, 2, 62, 123, 180, 55, 175, 103, 64, 15, 37, 5, 221, 157, 66, 0, 204, 164, 204, 77, 47, 35, 72, 245, 153, 168, 242, 85, 202, 222, 174, 214, 84, 145, 105, 152, 227, 7, 120, 153, 90, 131, 199, 149, 196, 160, 131, 211, 30, 58, 75, 190, 115, 203, 11, 129, 58, 106, 77, 173, 172, 45, 113, 215, 161, 175, 24, 126, 158, 237, 73, 67, 207, 47, 81, 21, 202, 220, 115, 52, 221, 127, 46, 249, 22, 136, 166, 159 }, false));

				// AddComponent runs Awake right away, and Awake's CheckForProtectionUp call may
				// set StaticInstance as well; the assignment here makes sure the new component is
				// returned.
				StaticInstance = rootGo.AddComponent<WallHackDetector>();

				return StaticInstance;
			}
		}
		#endregion

		#region architecture
		/// <summary>
		/// Counts live WallHackDetector components; Awake increments it, OnDestroy decrements it,
		/// and CheckForSceneLoad uses it to tell duplicates from a lone instance.
		/// </summary>
		private static int instancesCount;

		/// <summary>
		/// Velocity given to the rigidbody capsule on each run: 1 unit per second along local +z,
		/// toward the wall.
		/// </summary>
		private readonly Vector3 rigidbodyForce = new Vector3(0, 0, 1f);
		/// <summary>
		/// One shared WaitForEndOfFrame is reused by every coroutine, so a yield does not allocate
		/// a new object.
		/// </summary>
		private readonly WaitForEndOfFrame endOfFrame = new WaitForEndOfFrame();

		// common
		private GameObject detectorGo;

		// common colliders
		private GameObject colliderHolder;

		// rigidbody-based
		private Rigidbody rb;
		
		// controller-based
		private CharacterController ch;
		/// <summary>
		/// Per-frame z step that Update applies to the character controller; 0 stops the motion
		/// without cancelling the scheduled call.
		/// </summary>
		private float chForce;

		// wireframe-based
		private GameObject raycastTarget;
		/// <summary>
		/// Off-screen camera that is only enabled during a capture and renders into checkRT on
		/// demand.
		/// </summary>
		private Camera wfCam;
		/// <summary>
		/// Renderer of the textured cube at the centre of the camera's view; kept disabled except
		/// during a capture so no other camera draws it.
		/// </summary>
		private MeshRenderer mrChecker;
		/// <summary>
		/// Renderer of a quad placed behind the cube; it is also enabled only for the capture.
		/// </summary>
		private MeshRenderer mrWireframe;
		/// <summary>
		/// Shader found once by its encrypted name and reused for matDrawer.
		/// </summary>
		private Shader shDrawer;
		/// <summary>
		/// Material shared by the cube and the quad, with textureA as its main texture.
		/// </summary>
		private Material matDrawer;
		/// <summary>
		/// 4x4 pattern texture: its first eight pixels are colorA and its last eight colorB.
		/// </summary>
		private Texture2D textureA;
		/// <summary>
		/// CPU-side copy of checkRT, filled by ReadPixels so pixels can be compared.
		/// </summary>
		private Texture2D textureB;
		/// <summary>
		/// 4x4 render target of wfCam.
		/// </summary>
		private RenderTexture checkRT;
		/// <summary>
		/// Set to the result of DetectIfNeeded after a failed capture; while true,
		/// StartWireframeCheck schedules nothing.
		/// </summary>
		private bool wireframeDetected;

		/// <summary>
		/// Black means the two random colours have not been chosen yet; UpdateServiceContainer
		/// picks both the first time it sets up the wireframe check.
		/// </summary>
		private Color colorA = Color.black;
		private Color colorB = Color.black;

		// raycast-based
		private int whLayer = -1;
		/// <summary>
		/// -1 means "not looked up yet"; once set it limits the raycast to the detector's own
		/// layer.
		/// </summary>
		private int whLayerMask = -1;
		/// <summary>
		/// Buffer for RaycastNonAlloc; only the number of hits is used, so ten slots is enough for
		/// a yes/no answer.
		/// </summary>
		private readonly RaycastHit[] raycastHits = new RaycastHit[10];

		// common checkers
		private byte rigidbodyFP;
		/// <summary>
		/// Consecutive-failure counters, one per check; each resets after a passing run and is
		/// compared with maxFalsePositives in DetectIfNeeded.
		/// </summary>
		private byte raycastFalsePositives;
		private byte wfFalsePositives;
		private byte controllerFP;
		#endregion

		/// <summary>
		/// Private constructor; instances are created with AddComponent, as in Instance.
		/// </summary>
		private WallHackDetector()
		{
		}

		#region unity methods
		private void Awake()
		{
			// Counted before the protection check, so even a duplicate that never becomes
			// StaticInstance raises the count used by CheckForSceneLoad.
			instancesCount++;

			// CheckForProtectionUp receives the current StaticInstance and decides whether this
			// component becomes the shared instance; when it returns false, StaticInstance is left
			// as it was.
			if (CheckForProtectionUp(StaticInstance, StringEncryptor.Decrypt(new byte[] { 64, 73, 180, 44, 198, 127, 81, 17, 8, 2, 68, 135, 4, 18, 138, 166, 132, 113, 245, 157, 184, 236, 233, 116, 16, 202, 21, 231, 169, 88, 57, 91, 237, 175, 190, 111, 134, 203, 40, 230, 170, 222, 70, 222, 143, 167, 23, 182, 126, 136, 8, 45, 168, 90, 230, 68, 118, 211, 205, 9, 92, 103, 106, 53, 149, 58, 46, 78, 234, 165, 80, 167, 35, 137, 64, 94, 68, 247, 107, 205, 43, 127, 193, 92, 141, 53, 12, 74, 167, 109, 32, 207, 131, 214, 86, 236, 240, 183, 220, 224, 88, 17, 6, 68, 50, 111, 53, 63, 188, 153, 166, 155, 162, 119, 74, 164, 113, 179, 28, 235, 75, 248, 233, 27, 144, 77, 141, 103 }, false)))
			{
				StaticInstance = this;
			}

			// Every instance subscribes, and OnDestroy unsubscribes, so each scene load runs
			// CheckForSceneLoad once per live detector.
			SceneManager.sceneLoaded += OnSceneLoaded;
		}

		/// <inheritdoc />
		/// Also frees the wall hack check GameObjects and textures
		protected override void OnDestroy()
		{
			// The base cleanup runs first, then any running coroutine (such as a capture) is
			// stopped before the objects it uses are destroyed.
			base.OnDestroy();

			StopAllCoroutines();

			// Destroying detectorGo also destroys its child objects: the collider wall, capsules,
			// cube, quad, camera and raycast plane.
			if (detectorGo != null)
				Destroy(detectorGo);

			// The textures and render target are created in the same setup branch right before
			// matDrawer, so a non-null material means they all exist and must be freed here; they
			// are assets, not children of detectorGo.
			if (matDrawer != null)
			{
				// The material's texture and shader references are cleared before it is destroyed,
				// and the fields are nulled so nothing reads destroyed objects later.
				matDrawer.mainTexture = null;
				matDrawer.shader = null;
				Destroy(matDrawer);
				matDrawer = null;
				shDrawer = null;
				Destroy(textureA);
				textureA = null;
				Destroy(textureB);
				textureB = null;
				// The render target's GPU memory is released before the RenderTexture object
				// itself is destroyed.
				checkRT.DiscardContents();
				checkRT.Release();
				Destroy(checkRT);
				checkRT = null;
			}

			// Unsubscribing here matches the subscription in Awake, so a destroyed detector gets
			// no more scene-load callbacks.
			instancesCount--;
			SceneManager.sceneLoaded -= OnSceneLoaded;
		}

		private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
		{
			CheckForSceneLoad();
		}

		private void CheckForSceneLoad()
		{
			// With two or more detectors alive, only a non-persistent duplicate disposes itself
			// and the shared StaticInstance is kept. Example: a scene brings a second copy while a
			// persistent one exists; the new copy disposes on load.
			if (instancesCount >= 2)
			{
				if (!persist && StaticInstance != this)
				{
					DisposeInternal();
				}
			}
			else
			{
				// With a single detector, a non-persistent one disposes itself on every scene
				// load.
				if (!persist)
					DisposeInternal();
			}
		}

		private void FixedUpdate()
		{
			// Runs every physics step but does nothing unless detection is running, the check is
			// on and the capsule exists.
			if (!isRunning || !checkRigidbody || !rb)
				return;

			// The capsule starts at z = -1 and the wall spans z -0.25 to 0.25, so its centre
			// passing z = 1 means it went through the wall.
			if (rb.transform.localPosition.z > 1f)
			{
				// The counter keeps rising on each physics step while the capsule sits beyond the
				// wall, until DetectIfNeeded fires or the check is re-armed.
				rigidbodyFP++;

				if (!DetectIfNeeded())
				{
					// When no detection fired yet, the run is restarted: the scheduled call is
					// cancelled and the capsule goes back to its start. PNRPLPPPNOMMPMP does not
					// clear the counter here because the capsule is still past z = 1, so failures
					// add up across runs.
					StopRigidbodyCheck();
					PNRPLPPPNOMMPMP();
				}
			}
		}

		private void Update()
		{
			if (!isRunning || !checkController || !ch)
				return;

			// A zero chForce means the check is stopped, so the controller is not moved.
			if (chForce > 0f)
			{
				// Moves 0.01 units along z per frame with a tiny random x jitter of at most 0.002;
				// at 60 frames per second that is about 0.6 units per second toward the wall.
				ch.Move(new Vector3(Random.Range(-0.002f, 0.002f), 0f, chForce));
				// Same rule as the rigidbody check: a centre past z = 1 means the capsule crossed
				// the wall at z 0.
				if (ch.transform.localPosition.z > 1f)
				{
					controllerFP++;
					// If the limit is not reached, the check is re-armed from the start position
					// while keeping the count, as in FixedUpdate.
					if (!DetectIfNeeded())
					{
						StopControllerCheck();
						MMPOLOLSSSRNONM();
					}
				}
			}
		}
		#endregion

		#region private methods

		#region service methods
		/// <summary>
		/// Internal implementation of starting detection.
		/// </summary>
		/// <param name="detectionMethod">Method to call on detection.</param>
		/// <param name="spawnPosition">World position of the detector's service objects.</param>
		/// <param name="maxFalsePositives">
		/// Max number of false-positive detections allowed before detector will be triggered.
		/// </param>
		private void StartDetectionInternal(UnityAction detectionMethod, Vector3 spawnPosition, byte maxFalsePositives)
		{
			// A second start while running only logs a warning; the running settings and counters
			// are kept.
			if (isRunning)
			{
				Debug.LogWarning(StringEncryptor.Decrypt(new byte[] { 19, 136, 43, 69, 129, 75, 248, 229, 54, 165, 167, 251, 8, 120, 125, 31, 232, 153, 92, 85, 2, 5, 49, 109, 251, 95, 16, 4, 80, 35, 154, 107, 194, 167, 17, 8, 5, 174, 200, 169, 24, 189, 58, 181, 73, 86, 35, 30, 121, 152, 86, 111, 236, 194, 2, 20, 212, 84, 67, 209, 57, 236, 76, 67, 162, 39, 85, 45, 15, 186, 101, 224, 1, 90, 217, 45, 130, 163, 162, 209, 113, 214, 21, 19, 154, 220, 70, 248, 138, 157, 241, 126, 114, 208, 29, 44, 142, 209, 234, 96, 122, 135, 95, 61, 143, 144, 18, 141, 120, 111, 99, 56, 165, 150, 117, 225, 46, 56, 233, 28, 243, 154, 162, 50, 170, 154, 254, 149 }, false), this);
				return;
			}

			// A disabled component is not started; it is expected to be enabled before detection
			// begins.
			if (!enabled)
			{
				Debug.LogWarning(StringEncryptor.Decrypt(new byte[] { 92, 239, 82, 95, 108, 239, 227, 68, 238, 62, 195, 200, 69, 188, 202, 124, 208, 185, 105, 225, 125, 85, 53, 54, 110, 217, 57, 136, 8, 144, 160, 233, 10, 74, 123, 246, 36, 252, 227, 55, 36, 85, 70, 169, 221, 139, 63, 96, 40, 153, 249, 228, 170, 175, 111, 187, 93, 214, 37, 119, 167, 71, 70, 25, 229, 58, 197, 184, 137, 19, 125, 108, 66, 83, 221, 129, 122, 14, 135, 160, 99, 158, 20, 44, 85, 133, 187, 138, 39, 93, 225, 100, 103, 33, 208, 204, 253, 199, 103, 37, 241, 28, 7, 8, 168, 215, 248, 27, 0, 16, 226, 220, 4, 66, 58, 218, 216, 71, 0, 98, 5, 49, 221, 109, 245, 54, 197, 136 }, false), this);
				return;
			}

			// When both a callback and inspector listeners exist, this only warns and carries on,
			// and the callback is stored below next to the listeners.
			if (detectionMethod != null && detectionEventHasListener)
			{
				Debug.LogWarning(StringEncryptor.Decrypt(new byte[] { 14, 242, 119, 15, 89, 34, 167, 7, 227, 123, 3, 216, 235, 33, 30, 68, 24, 8, 168, 152, 74, 20, 9, 205, 35, 211, 27, 2, 81, 134, 97, 246, 68, 45, 187, 121, 82, 216, 103, 243, 57, 232, 52, 62, 132, 37, 211, 105, 110, 5, 218, 118, 0, 40, 67, 32, 127, 149, 147, 69, 225, 214, 56, 241, 220, 240, 46, 88, 247, 225, 238, 156, 2, 163, 28, 119, 31, 129, 245, 109, 69, 144, 192, 185, 72, 3, 122, 71, 113, 236, 142, 54, 102, 43, 137, 81, 123, 5, 144, 59, 51, 14, 210, 86, 253, 22, 103, 41, 90, 202, 11, 6, 35, 142, 140, 66, 4, 108, 244, 238, 86, 219, 189, 218, 24, 16, 118, 55, 59, 166, 132, 177, 185, 50, 214, 142, 118, 183, 223, 131, 219, 177, 164, 8, 43, 76, 226, 168, 32, 39, 38, 141, 97, 200, 2, 229, 235, 97, 13, 204, 66, 180, 243, 208, 105, 196, 222, 15, 116, 163, 75, 193, 22, 244, 77, 128, 74, 58, 77, 171, 245, 104, 22, 74, 181, 196, 187, 4, 192, 131, 54, 148, 102, 48, 216, 223, 240, 215, 117, 118, 108, 20, 224, 125, 46, 178, 112, 3, 66, 75, 200, 135, 33, 2, 93, 40, 115, 31, 3, 194, 172, 227, 55, 156, 147, 226, 146, 101, 196, 92, 130, 209, 229, 189, 206, 121, 10, 40, 110, 159, 0, 148, 202, 178, 222, 135, 68, 233, 45, 94, 144, 207, 126, 240, 166, 204 }, false), this);
			}

			// With neither a callback nor inspector listeners there would be nothing to notify, so
			// the component turns itself off and returns.
			if (detectionMethod == null && !detectionEventHasListener)
			{
				Debug.LogWarning(StringEncryptor.Decrypt(new byte[] { 83, 174, 176, 89, 60, 252, 205, 4, 219, 9, 183, 213, 125, 120, 89, 109, 61, 94, 81, 135, 242, 114, 235, 206, 224, 75, 95, 146, 201, 43, 231, 182, 242, 175, 96, 71, 143, 199, 160, 98, 10, 177, 113, 185, 132, 163, 115, 251, 90, 89, 92, 64, 14, 219, 119, 122, 24, 111, 107, 18, 16, 189, 155, 146, 75, 1, 252, 224, 78, 119, 115, 192, 185, 134, 36, 122, 237, 105, 185, 151, 95, 183, 23, 90, 64, 106, 223, 55, 245, 44, 187, 90, 165, 20, 239, 240, 9, 24, 225, 88, 88, 73, 220, 183, 132, 108, 135, 156, 33, 61, 189, 133, 167, 2, 99, 170, 144, 15, 18, 200, 144, 30, 197, 14, 254, 63, 42, 246, 147, 81, 32, 3, 29, 151, 241, 120, 166, 16, 232, 213, 194, 20, 179, 165, 62, 158, 167, 102, 209, 133, 4, 136, 196, 178, 121, 110, 231, 185, 8, 68, 161, 128, 163, 71, 174, 3, 72, 24, 5, 163, 128, 214, 205, 24, 33, 229, 152, 186, 135, 138, 43, 168, 119, 44, 102, 178, 37, 56, 241, 106, 29, 168, 34, 242, 3, 14, 45, 98, 112, 226, 184, 126, 2, 144, 223, 211, 175, 224, 158, 149, 12, 103, 195, 114, 92, 172, 129, 150, 75, 233, 47, 50, 82, 70, 27, 24, 87, 170, 210, 7, 197, 22, 62, 235, 95, 201, 64, 161, 182, 83, 88, 182, 27, 50, 86, 164, 86, 63, 50, 22, 31, 190, 128, 59, 164, 217 }, false), this);
				enabled = false;
				return;
			}

			// Replaces any earlier callback, including with null when inspector listeners are
			// used.
			detectionEvent = detectionMethod;
			this.spawnPosition = spawnPosition;
			this.maxFalsePositives = maxFalsePositives;

			// Each start begins with clean failure counts for all four checks.
			rigidbodyFP = 0;
			controllerFP = 0;
			wfFalsePositives = 0;
			raycastFalsePositives = 0;

			// Setup waits one end-of-frame inside the coroutine, while started and isRunning are
			// set right away; so a property setter or pause called in the same frame already sees
			// the detector as started.
			StartCoroutine(InitDetectorCoroutine());

			started = true;
			isRunning = true;
		}

		/// <inheritdoc />
		protected override void StartDetectionAutomatically()
		{
			// Automatic start uses the inspector values and no callback, so it depends on
			// inspector listeners.
			StartDetectionInternal(null, spawnPosition, maxFalsePositives);
		}

		/// <inheritdoc />
		protected override void PauseDetector()
		{
			// Pausing twice is harmless: the second call returns here.
			if (!isRunning)
				return;

			isRunning = false;

			// Only the timed calls and motion are stopped; the service objects are kept, so
			// ResumeDetector can restart without rebuilding them.
			StopRigidbodyCheck();
			StopControllerCheck();
			StopWireframeCheck();
			StopRaycastCheck();
		}

		/// <inheritdoc />
		protected override void ResumeDetector()
		{
			// Without a callback or inspector listeners there is nothing to report to, so the
			// detector stays paused.
			if (detectionEvent == null && !detectionEventHasListener)
				return;

			isRunning = true;

			// Each enabled check starts a fresh run; the start methods also reset a counter when
			// the last run ended in a passing state.
			if (checkRigidbody)
				PNRPLPPPNOMMPMP();
			if (checkController)
				MMPOLOLSSSRNONM();
			if (checkWireframe)
				StartWireframeCheck();
			if (checkRaycast)
				StartRaycastCheck();
		}

		/// <summary>
		/// Internal implementation of stopping detection.
		/// </summary>
		protected override void StopDetectionInternal()
		{
			// Stopping before any start does nothing.
			if (!started)
				return;

			// PauseDetector already clears isRunning; the callback is then dropped so a later
			// ResumeDetector without listeners stays paused.
			PauseDetector();
			detectionEvent = null;
			isRunning = false;
		}

		/// <inheritdoc />
		protected override void DisposeInternal()
		{
			// After the base disposal, the static reference is cleared only if it pointed here, so
			// disposing a duplicate leaves the shared instance reachable.
			base.DisposeInternal();
			if (StaticInstance == this)
			{
				StaticInstance = null;
			}
		}
		#endregion

		/// <summary>
		/// Creates or removes service objects so that they match the four check flags. It can be
		/// called repeatedly: anything that already exists is kept and only what a flag needs or no
		/// longer needs is added or destroyed.
		/// </summary>
		private void UpdateServiceContainer()
		{
			// When the component or its GameObject is inactive, all service objects go with
			// detectorGo and nothing is built.
			if (!enabled || !gameObject.activeSelf)
			{
				if (detectorGo != null)
					Destroy(detectorGo);

				return;
			}

			// The layer index and mask use the same encrypted layer name and are looked up once,
			// then cached in the -1 sentinel fields.
			if (whLayer == -1)
			{
				whLayer = LayerMask.NameToLayer(StringEncryptor.Decrypt(new byte[] { 129, 81, 169, 160, 36, 147, 126, 121, 111, 220, 209, 107, 30, 111, 167, 51, 136, 135, 113, 235, 43, 124, 174, 232, 118, 53, 138, 119, 228, 194, 80, 186, 106, 28, 153, 134, 12, 62, 161, 123, 72, 161, 31, 211, 105, 171, 215, 255, 106, 41, 6, 102, 147, 19, 229, 90, 190, 106, 87, 96, 252, 25, 152, 160, 174, 76, 203, 206, 236, 235, 149, 52, 228, 244, 228, 5, 207, 49, 211, 97, 118, 241, 62, 232, 185, 212, 25, 189, 187, 110, 0, 164, 142, 54, 84, 45, 179, 224, 229, 84, 197, 157, 58, 49, 170, 178, 97, 161, 76, 223, 121, 121, 68, 75, 179, 151, 151, 104, 89, 37, 145, 182, 149, 17, 180, 157, 144, 103 }, false));
			}

			if (whLayerMask == -1)
			{
				whLayerMask = LayerMask.GetMask(StringEncryptor.Decrypt(new byte[] { 129, 81, 169, 160, 36, 147, 126, 121, 111, 220, 209, 107, 30, 111, 167, 51, 136, 135, 113, 235, 43, 124, 174, 232, 118, 53, 138, 119, 228, 194, 80, 186, 106, 28, 153, 134, 12, 62, 161, 123, 72, 161, 31, 211, 105, 171, 215, 255, 106, 41, 6, 102, 147, 19, 229, 90, 190, 106, 87, 96, 252, 25, 152, 160, 174, 76, 203, 206, 236, 235, 149, 52, 228, 244, 228, 5, 207, 49, 211, 97, 118, 241, 62, 232, 185, 212, 25, 189, 187, 110, 0, 164, 142, 54, 84, 45, 179, 224, 229, 84, 197, 157, 58, 49, 170, 178, 97, 161, 76, 223, 121, 121, 68, 75, 179, 151, 151, 104, 89, 37, 145, 182, 149, 17, 180, 157, 144, 103 }, false));
			}

			// detectorGo is created once at spawnPosition; later changes to spawnPosition do not
			// move an existing container.
			if (detectorGo == null)
			{
				detectorGo = new GameObject(StringEncryptor.Decrypt(new byte[] { 93, 199, 25, 163, 65, 18, 232, 103, 240, 174, 83, 64, 180, 174, 97, 158, 154, 201, 125, 219, 98, 139, 185, 30, 10, 97, 8, 107, 240, 10, 200, 89, 107, 191, 93, 89, 10, 220, 163, 27, 235, 61, 161, 242, 33, 101, 113, 204, 24, 48, 185, 174, 26, 231, 230, 154, 81, 122, 58, 235, 31, 32, 251, 164, 11, 131, 189, 173, 128, 129, 186, 17, 167, 171, 120, 206, 90, 231, 166, 57, 50, 188, 163, 58, 170, 6, 74, 153, 151, 133, 102, 161, 133, 31, 205, 19, 244, 135, 139, 153, 69, 212, 183, 216, 243, 48, 181, 231, 201, 89, 199, 236, 1, 0, 130, 240, 245, 198, 223, 102, 188, 72, 193, 97, 120, 226, 122, 18 }, false));
				detectorGo.layer = whLayer;
				detectorGo.transform.position = spawnPosition;
				// The container survives scene loads, so the checks keep running across scenes and
				// only OnDestroy or the inactive branch above removes it.
				DontDestroyOnLoad(detectorGo);
			}

			// The rigidbody and controller checks share one wall, so it is built when either is on
			// and removed only when both are off.
			if (checkRigidbody || checkController)
			{
				if (colliderHolder == null)
				{
					colliderHolder = new GameObject(StringEncryptor.Decrypt(new byte[] { 135, 165, 23, 181, 120, 244, 222, 157, 8, 215, 204, 57, 230, 57, 232, 52, 18, 13, 151, 59, 112, 28, 7, 132, 98, 123, 243, 64, 206, 20, 142, 44, 208, 108, 68, 206, 119, 168, 64, 8, 68, 12, 64, 89, 4, 59, 185, 149, 216, 24, 98, 34, 250, 139, 151, 152, 205, 85, 173, 253, 137, 225, 208, 73, 9, 18, 199, 130, 8, 247, 96, 22, 204, 199, 148, 241, 91, 118, 201, 159, 226, 192, 182, 233, 187, 124, 190, 175, 125, 191, 234, 160, 61, 61, 211, 74, 146, 97, 240, 25, 102, 79, 140, 242, 108, 56, 48, 176, 195, 74, 59, 24, 103, 249, 69, 179, 78, 60, 57, 187, 158, 109, 80, 13, 83, 45, 113, 110 }, false));
					colliderHolder.AddComponent<BoxCollider>();
					colliderHolder.layer = whLayer;
					colliderHolder.transform.parent = detectorGo.transform;
					// A unit box scaled to 3 x 3 x 0.5 spans x and y from -1.5 to 1.5 and z from
					// -0.25 to 0.25, wide enough to block both capsules at x = 0.75 and x = -0.75.
					colliderHolder.transform.localScale = new Vector3(3f, 3f, 0.5f);
					colliderHolder.transform.localPosition = Vector3.zero;
				}
			}
			else if (!checkRigidbody && !checkController && colliderHolder != null)
			{
				Destroy(colliderHolder);
			}

			if (checkWireframe)
			{
				// The camera is created last in this branch, so its presence marks a finished
				// wireframe setup and the whole block is skipped.
				if (wfCam == null)
				{
					if (shDrawer == null)
					{
						shDrawer = Shader.Find(StringEncryptor.Decrypt(new byte[] { 11, 113, 127, 184, 15, 79, 187, 254, 74, 129, 141, 161, 103, 127, 227, 132, 250, 111, 74, 13, 158, 215, 143, 141, 66, 33, 57, 9, 178, 84, 133, 103, 128, 235, 93, 112, 179, 42, 144, 211, 57, 107, 106, 174, 245, 115, 82, 162, 86, 129, 155, 185, 205, 246, 160, 84, 221, 231, 199, 108, 107, 43, 53, 106, 13, 122, 132, 224, 250, 40, 251, 138, 184, 173, 208, 210, 108, 226, 17, 231, 225, 126, 29, 115, 61, 83, 85, 188, 175, 225, 39, 210, 181, 24, 16, 127, 131, 80, 193, 181, 110, 162, 95, 197, 48, 91, 78, 125, 255, 181, 188, 4, 144, 52, 139, 197, 43, 184, 149, 145, 220, 51, 6, 62, 175, 165, 233, 34 }, false));
					}
					// If the shader cannot be found or is not supported, the wireframe flag is
					// turned off and none of the resources below are created.
					if (shDrawer == null)
					{
						Debug.LogError(StringEncryptor.Decrypt(new byte[] { 26, 93, 51, 202, 53, 84, 178, 102, 122, 8, 73, 139, 173, 100, 116, 167, 194, 148, 237, 214, 15, 170, 57, 112, 53, 46, 251, 167, 114, 108, 157, 242, 245, 53, 87, 10, 6, 135, 123, 95, 22, 109, 231, 21, 40, 171, 92, 63, 149, 141, 134, 211, 233, 28, 75, 255, 86, 184, 192, 192, 16, 70, 0, 4, 232, 39, 27, 42, 19, 171, 232, 74, 8, 151, 218, 245, 177, 111, 97, 230, 83, 63, 16, 154, 77, 194, 68, 220, 168, 240, 231, 23, 237, 61, 101, 89, 132, 167, 71, 116, 207, 232, 92, 203, 124, 75, 155, 140, 149, 2, 14, 2, 72, 81, 147, 161, 236, 193, 218, 240, 32, 105, 232, 233, 101, 69, 193, 110, 68, 106, 244, 41, 245, 144, 120, 38, 130, 97, 122, 7, 5, 185, 52, 101, 140, 71, 206, 25, 44, 161, 47, 76, 230, 180, 216, 41, 221, 28, 46, 146, 178, 160, 213, 26, 227, 170, 28, 14, 35, 137, 44, 167, 108, 201, 152, 11, 121, 252, 106, 230, 35, 135, 177, 198, 83, 113, 231, 179, 157, 20, 42, 50, 67, 182, 31, 30, 29, 132, 33, 162, 85, 14, 37, 34, 117, 134, 30, 51, 51, 89, 59, 19, 153, 11, 161, 24, 239, 211, 219, 162, 158, 199, 179, 185, 45, 52, 159, 91, 174, 247, 140, 27, 135, 9, 83, 119, 241, 31, 132, 104, 146, 94, 255, 235, 132, 125, 198, 71, 67, 63, 19, 49, 191, 100, 124, 57 }, false), this);

						checkWireframe = false;
					}
					else if (!shDrawer.isSupported)
					{
						Debug.LogWarning(StringEncryptor.Decrypt(new byte[] { 125, 99, 186, 156, 38, 143, 43, 112, 57, 139, 91, 57, 191, 162, 10, 58, 55, 181, 238, 147, 17, 88, 152, 105, 136, 127, 8, 142, 115, 63, 134, 192, 224, 95, 105, 167, 231, 34, 59, 254, 54, 231, 59, 174, 70, 24, 160, 244, 111, 10, 34, 135, 232, 75, 92, 101, 233, 183, 51, 26, 90, 167, 47, 103, 64, 116, 254, 61, 240, 118, 225, 123, 253, 248, 102, 85, 208, 44, 189, 96, 151, 170, 52, 149, 53, 225, 180, 45, 237, 87, 171, 20, 18, 49, 12, 21, 204, 38, 206, 101, 42, 15, 162, 223, 34, 244, 65, 138, 144, 110, 113, 203, 101, 249, 206, 137, 184, 181, 156, 145, 136, 19, 168, 2, 89, 96, 114, 47 }, false), this);
						checkWireframe = false;
					}
					else
					{
						// Colours are picked once per instance. colorB is redrawn while every
						// channel is within 10 of colorA, so the two are always distinguishable.
						// Example: colorA (100, 50, 200) rejects (105, 55, 195) but accepts (100,
						// 50, 220), whose blue differs by 20.
						if (colorA == Color.black)
						{
							colorA = RandomColor32();

							do
							{
								colorB = RandomColor32();
							} while (Color32InBounds(colorA, colorB, 10));
						}

						if (textureA == null)
						{
							// Point filtering keeps the two colour bands sharp when the 4x4
							// texture is drawn, with no blended pixels at the boundary.
							textureA = new Texture2D(SHADER_TEXTURE_SIZE, SHADER_TEXTURE_SIZE, TextureFormat.RGB24, false);
							textureA.filterMode = FilterMode.Point;
							Color[] pixels = new Color[16];

							// SetPixels fills rows from the bottom, so indices 0 to 7 (rows 0 and
							// 1) get colorA and 8 to 15 (rows 2 and 3) get colorB.
							for (int i = 0; i < 16; i++)
							{
								pixels[i] = i < 8 ? colorA : colorB;
							}

							textureA.SetPixels(pixels, 0);
							textureA.Apply();
						}

						if (checkRT == null)
						{
							// Same 4x4 size as the read-back texture, with a 24-bit depth buffer,
							// so ReadPixels copies it one-to-one.
							checkRT = new RenderTexture(RENDER_TEXTURE_SIZE, RENDER_TEXTURE_SIZE, 24, RenderTextureFormat.ARGB32, RenderTextureReadWrite.Default);
							checkRT.autoGenerateMips = false;
							checkRT.filterMode = FilterMode.Point;
							checkRT.Create();
						}

						if (textureB == null)
						{
							textureB = new Texture2D(RENDER_TEXTURE_SIZE, RENDER_TEXTURE_SIZE, TextureFormat.RGB24, false);
							textureB.filterMode = FilterMode.Point;
						}

						if (matDrawer == null)
						{ 
							matDrawer = new Material(shDrawer);
							matDrawer.mainTexture = textureA;
						}

						if (mrChecker == null)
						{
							// The cube's collider is removed so it cannot block the capsules or
							// the ray; only its renderer is needed.
							GameObject bc = GameObject.CreatePrimitive(PrimitiveType.Cube);
							Destroy(bc.GetComponent<BoxCollider>());
							bc.name = StringEncryptor.Decrypt(new byte[] { 120, 218, 149, 186, 113, 221, 231, 147, 71, 110, 72, 128, 124, 199, 255, 15, 201, 229, 130, 23, 10, 224, 134, 177, 81, 51, 1, 9, 5, 109, 147, 103, 253, 100, 5, 169, 223, 240, 70, 79, 148, 89, 170, 183, 152, 214, 154, 69, 132, 242, 185, 254, 224, 24, 60, 240, 204, 48, 12, 128, 52, 160, 186, 247, 15, 194, 170, 204, 210, 80, 58, 88, 163, 236, 118, 157, 248, 213, 235, 91, 107, 84, 232, 224, 7, 235, 13, 3, 131, 94, 78, 223, 195, 55, 66, 111, 186, 86, 53, 32, 136, 95, 147, 93, 196, 185, 105, 228, 56, 146, 34, 241, 60, 98, 121, 114, 179, 253, 176, 35, 180, 28, 33, 53, 180, 116, 144, 160 }, false);
							bc.layer = whLayer;
							bc.transform.parent = detectorGo.transform;
							// The unit cube at the origin fills the camera's 1 x 1 orthographic
							// view exactly.
							bc.transform.localPosition = new Vector3(0f, 0f, 0f);

							mrChecker = bc.GetComponent<MeshRenderer>();
							mrChecker.sharedMaterial = matDrawer;
							mrChecker.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
							mrChecker.receiveShadows = false;
							mrChecker.enabled = false;
						}
						
						if (mrWireframe == null)
						{
							// The quad sits at z = 1, behind the cube as seen from the camera at z
							// = -1, and is scaled to 0.7.
							GameObject sp = GameObject.CreatePrimitive(PrimitiveType.Quad);
							Destroy(sp.GetComponent<MeshCollider>());
							sp.name = StringEncryptor.Decrypt(new byte[] { 105, 95, 3, 103, 231, 58, 12, 226, 49, 175, 72, 217, 184, 219, 0, 220, 69, 81, 77, 3, 45, 111, 97, 89, 78, 19, 156, 134, 150, 131, 174, 227, 155, 218, 31, 86, 133, 188, 67, 160, 37, 125, 208, 52, 246, 13, 52, 182, 236, 210, 106, 189, 7, 228, 167, 216, 36, 200, 253, 6, 142, 101, 12, 184, 127, 125, 33, 233, 113, 151, 143, 141, 192, 222, 246, 236, 152, 81, 20, 198, 179, 65, 24, 85, 91, 30, 243, 239, 58, 164, 109, 42, 2, 127, 52, 94, 15, 252, 170, 111, 205, 243, 201, 68, 187, 189, 163, 87, 109, 116, 219, 244, 226, 237, 85, 48, 2, 82, 193, 134, 51, 201, 112, 23, 58, 48, 241, 172 }, false);
							sp.layer = whLayer;
							sp.transform.parent = detectorGo.transform;
							sp.transform.localPosition = new Vector3(0f, 0f, 1f);
							sp.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

							mrWireframe = sp.GetComponent<MeshRenderer>();
							mrWireframe.sharedMaterial = matDrawer;
							mrWireframe.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
							mrWireframe.receiveShadows = false;
							mrWireframe.enabled = false;
						}

						// A new camera object is made whenever this block runs; the branch below
						// destroys it when the wireframe check is turned off.
						GameObject wf = new GameObject(StringEncryptor.Decrypt(new byte[] { 110, 176, 118, 41, 180, 2, 141, 233, 160, 76, 180, 41, 207, 142, 2, 251, 134, 34, 73, 197, 66, 107, 86, 21, 154, 157, 70, 139, 55, 56, 57, 49, 214, 162, 249, 22, 178, 175, 58, 41, 187, 200, 254, 225, 124, 233, 80, 75, 66, 44, 30, 110, 180, 154, 139, 252, 98, 164, 235, 213, 105, 35, 97, 137, 15, 25, 136, 193, 219, 83, 204, 190, 64, 13, 251, 219, 141, 152, 183, 63, 77, 123, 133, 156, 249, 208, 224, 183, 64, 184, 244, 130, 129, 164, 194, 194, 245, 149, 76, 179, 28, 187, 106, 144, 119, 170, 76, 102, 78, 29, 211, 46, 68, 199, 185, 49, 122, 106, 53, 79, 91, 75, 92, 237, 59, 149, 218, 215 }, false));
						wfCam = wf.AddComponent<Camera>();
						wfCam.gameObject.layer = whLayer;
						wfCam.transform.parent = detectorGo.transform;
						// From z = -1, with near 0.01 and far 2.1, the camera sees local z from
						// -0.99 to 1.1, which covers both the cube and the quad at z = 1.
						// orthographicSize 0.5 gives a 1 x 1 view.
						wfCam.transform.localPosition = new Vector3(0f, 0f, -1f);
						// A solid black clear, fixed forward rendering and no HDR, MSAA or
						// occlusion culling keep the rendered pixels predictable for the exact
						// colour comparison.
						wfCam.clearFlags = CameraClearFlags.SolidColor;
						wfCam.backgroundColor = Color.black;
						wfCam.orthographic = true;
						wfCam.orthographicSize = 0.5f;
						wfCam.nearClipPlane = 0.01f;
						wfCam.farClipPlane = 2.1f;
						wfCam.depth = 0f;
						wfCam.renderingPath = RenderingPath.Forward;
						wfCam.useOcclusionCulling = false;
						wfCam.allowHDR = false;
						wfCam.allowMSAA = false;
						wfCam.targetTexture = checkRT;
						// Kept disabled so it renders only when CaptureWireframeCoroutine calls
						// Render.
						wfCam.enabled = false;
					}
				}
			}
			else if (!checkWireframe && wfCam != null)
			{
				// Only the objects made per setup are destroyed; the shared material, textures and
				// render target stay until OnDestroy and are reused if the check is turned back
				// on.
				Destroy(mrChecker.gameObject);
				Destroy(mrWireframe.gameObject);
				wfCam.targetTexture = null;
				Destroy(wfCam.gameObject);
			}

			if (checkRaycast)
			{
				if (raycastTarget == null)
				{
					// The plane keeps only its collider once the renderer and mesh filter are
					// removed below, so it is invisible but can still be hit.
					raycastTarget = GameObject.CreatePrimitive(PrimitiveType.Plane);
					raycastTarget.name = StringEncryptor.Decrypt(new byte[] { 154, 215, 230, 229, 196, 43, 216, 109, 57, 37, 228, 103, 17, 17, 184, 130, 232, 131, 112, 135, 33, 36, 161, 99, 87, 204, 1, 176, 55, 219, 3, 130, 134, 39, 35, 194, 62, 205, 72, 107, 30, 164, 136, 123, 215, 19, 183, 228, 79, 165, 135, 36, 96, 139, 191, 52, 91, 145, 90, 27, 218, 24, 144, 248, 91, 206, 227, 104, 158, 10, 210, 32, 103, 5, 130, 196, 93, 80, 152, 249, 121, 1, 16, 194, 226, 72, 166, 99, 116, 2, 0, 42, 54, 230, 182, 246, 178, 207, 72, 120, 242, 220, 97, 204, 59, 159, 139, 185, 180, 159, 30, 213, 99, 88, 119, 69, 61, 171, 5, 217, 63, 115, 74, 28, 243, 216, 228, 120 }, false);
					raycastTarget.layer = whLayer;
					raycastTarget.transform.parent = detectorGo.transform;
					// A 10 x 10 plane primitive scaled by 0.2 becomes 2 x 2, turned upright to
					// face the detector origin, and placed at z = 1.4, inside the 1.5-unit ray
					// length used by NSSQPRLSMMLOOLN.
					raycastTarget.transform.localScale = new Vector3(0.2f, 1f, 0.2f);
					raycastTarget.transform.localRotation = Quaternion.Euler(270f, 0f, 0f);
					raycastTarget.transform.localPosition = new Vector3(0f, 0f, 1.4f);

					Destroy(raycastTarget.GetComponent<Renderer>());
					Destroy(raycastTarget.GetComponent<MeshFilter>());
				}
			}
			else if (!checkRaycast && raycastTarget != null)
			{
				Destroy(raycastTarget);
			}
		}

		private IEnumerator InitDetectorCoroutine()
		{
			// Waits for the end of the current frame before building objects and starting checks,
			// which is later than when StartDetectionInternal sets started and isRunning.
			yield return endOfFrame;

			UpdateServiceContainer();

			if (checkRigidbody)
				PNRPLPPPNOMMPMP();
			if (checkController)
				MMPOLOLSSSRNONM();
			if (checkWireframe)
				StartWireframeCheck();
			if (checkRaycast)
				StartRaycastCheck();
		}

		/// <summary>
		/// Starts one rigidbody run. The capsule is placed before the wall and given a constant
		/// forward velocity, and a call 4 seconds later is scheduled; FixedUpdate reports a
		/// crossing meanwhile. Example: at 1 unit per second the centre would pass z = 1 after 2
		/// seconds without the wall, well inside the 4-second window.
		/// </summary>
		private void PNRPLPPPNOMMPMP()
		{
			// With the flag off, the check is stopped and the capsule removed, and the container
			// update then removes the wall if the controller check is also off.
			if (!checkRigidbody)
			{
				StopRigidbodyCheck();
				DestroyRigidbodyTarget();
				UpdateServiceContainer();
				return;
			}

			if (!rb)
				CreateRigidbodyTarget();

			// The counter is cleared only when the last run ended on the near side of the wall. A
			// re-arm straight after a crossing keeps the count, so consecutive crossings add up.
			if (rb.transform.localPosition.z <= 1f && rigidbodyFP > 0)
				rigidbodyFP = 0;

			// Rotation and angular velocity are reset with the position so each run starts the
			// same way, whatever a collision left behind.
			rb.rotation = Quaternion.identity;
			rb.angularVelocity = Vector3.zero;
			rb.transform.localPosition = new Vector3(0.75f, 0f, -1f);
			rb.velocity = rigidbodyForce;

			// Schedules, after 4 seconds, the method named by this encrypted string;
			// StopRigidbodyCheck cancels the same name.
			Invoke(StringEncryptor.Decrypt(new byte[] { 54, 115, 11, 216, 212, 46, 227, 9, 117, 211, 191, 54, 111, 211, 49, 159, 192, 47, 88, 18, 111, 72, 178, 205, 17, 23, 79, 45, 229, 58, 17, 66, 34, 33, 251, 95, 102, 135, 117, 241, 249, 237, 191, 237, 135, 41, 18, 231, 33, 76, 235, 13, 176, 220, 39, 189, 70, 4, 1, 5, 85, 25, 86, 121, 30, 224, 179, 104, 9, 183, 66, 94, 184, 136, 208, 62, 234, 161, 246, 205, 204, 101, 110, 38, 112, 135, 64, 42, 219, 164, 14, 205, 178, 156, 0, 101, 250, 213, 126, 137, 114, 211, 142, 98, 93, 15, 184, 17, 48, 20, 162, 22, 55, 88, 156, 181, 174, 253, 143, 125, 226, 72, 118, 229, 55, 32, 64, 121 }, false), 4f);
		}

		/// <summary>
		/// Starts one character controller run in the same way as the rigidbody check, on the
		/// mirrored side at x = -0.75. Update moves the capsule by chForce per frame and reports a
		/// crossing past z = 1.
		/// </summary>
		private void MMPOLOLSSSRNONM()
		{
			if (!checkController)
			{
				StopControllerCheck();
				DestroyControllerTarget();
				UpdateServiceContainer();
				return;
			}

			if (!ch)
				CreateControllerTarget();

			// As in the rigidbody run, the counter resets only if the previous run ended on the
			// near side.
			if (ch.transform.localPosition.z <= 1f && controllerFP > 0)
				controllerFP = 0;

			ch.transform.localPosition = new Vector3(-0.75f, 0f, -1f);
			chForce = 0.01f;
			// Schedules, after 4 seconds, the method named by this encrypted string;
			// StopControllerCheck cancels the same name.
			Invoke(StringEncryptor.Decrypt(new byte[] { 6, 15, 252, 66, 7, 212, 198, 244, 186, 16, 97, 68, 160, 89, 126, 27, 218, 39, 78, 139, 225, 194, 113, 34, 163, 241, 37, 204, 61, 185, 91, 95, 118, 3, 92, 83, 52, 154, 70, 178, 57, 155, 65, 83, 175, 152, 66, 40, 218, 69, 250, 126, 140, 68, 79, 95, 136, 14, 230, 153, 21, 186, 186, 83, 240, 66, 155, 100, 237, 120, 104, 48, 41, 50, 87, 202, 37, 112, 119, 228, 108, 192, 161, 48, 144, 141, 35, 3, 246, 239, 203, 191, 19, 111, 168, 108, 106, 125, 245, 218, 10, 225, 65, 175, 100, 84, 217, 107, 150, 174, 118, 238, 163, 226, 193, 211, 161, 30, 205, 205, 177, 251, 94, 43, 166, 190, 46, 32 }, false), 4f);
		}

		/// <summary>
		/// Schedules the first capture after wireframeInterval seconds (an int, converted to
		/// seconds). Once wireframeDetected is set, nothing is scheduled and the wireframe check
		/// stays silent until it is set back.
		/// </summary>
		private void StartWireframeCheck()
		{
			if (!checkWireframe)
			{
				StopWireframeCheck();
				UpdateServiceContainer();
				return;
			}

			if (!wireframeDetected)
			{
				// This encrypted name matches the one in NSQSPNNMLRMORRL and StopWireframeCheck,
				// so that stop method cancels it.
				Invoke(StringEncryptor.Decrypt(new byte[] { 24, 59, 187, 110, 133, 121, 213, 94, 113, 8, 210, 53, 91, 146, 53, 85, 90, 145, 57, 89, 245, 225, 88, 109, 187, 120, 22, 115, 208, 31, 225, 33, 73, 25, 153, 35, 90, 182, 201, 85, 60, 245, 118, 60, 215, 16, 1, 218, 153, 200, 73, 175, 165, 79, 92, 140, 32, 170, 37, 255, 143, 201, 85, 82, 58, 33, 105, 82, 47, 162, 19, 145, 161, 134, 103, 247, 116, 96, 160, 217, 126, 205, 161, 16, 107, 184, 229, 4, 217, 115, 180, 240, 176, 7, 144, 208, 113, 42, 133, 100, 136, 158, 29, 174, 183, 135, 173, 150, 101, 101, 157, 135, 108, 29, 56, 42, 39, 181, 194, 16, 179, 45, 39, 158, 29, 31, 30, 95 }, false), wireframeInterval);
			}
		}

		/// <summary>
		/// Starts a capture coroutine and schedules the same encrypted name again after
		/// wireframeInterval, so captures repeat while the check is on.
		/// </summary>
		private void NSQSPNNMLRMORRL()
		{
			StartCoroutine(CaptureWireframeCoroutine());
			Invoke(StringEncryptor.Decrypt(new byte[] { 24, 59, 187, 110, 133, 121, 213, 94, 113, 8, 210, 53, 91, 146, 53, 85, 90, 145, 57, 89, 245, 225, 88, 109, 187, 120, 22, 115, 208, 31, 225, 33, 73, 25, 153, 35, 90, 182, 201, 85, 60, 245, 118, 60, 215, 16, 1, 218, 153, 200, 73, 175, 165, 79, 92, 140, 32, 170, 37, 255, 143, 201, 85, 82, 58, 33, 105, 82, 47, 162, 19, 145, 161, 134, 103, 247, 116, 96, 160, 217, 126, 205, 161, 16, 107, 184, 229, 4, 217, 115, 180, 240, 176, 7, 144, 208, 113, 42, 133, 100, 136, 158, 29, 174, 183, 135, 173, 150, 101, 101, 157, 135, 108, 29, 56, 42, 39, 181, 194, 16, 179, 45, 39, 158, 29, 31, 30, 95 }, false), wireframeInterval);
		}

		/// <summary>
		/// Renders the cube and quad once into checkRT and checks eight pixels against the expected
		/// colours. The renderers are enabled only around the manual Render call, and
		/// RenderTexture.active is saved and restored so other rendering is unaffected.
		/// </summary>
		private IEnumerator CaptureWireframeCoroutine()
		{
			wfCam.enabled = true;

			// Waits for the end of the frame, after normal rendering, before drawing the service
			// objects.
			yield return endOfFrame;

			mrChecker.enabled = true;
			mrWireframe.enabled = true;

			RenderTexture cRTPrevious = RenderTexture.active;
			RenderTexture.active = checkRT;

			// The manual render draws into checkRT while the cube and quad are briefly visible.
			wfCam.Render();

			// clean up
			mrChecker.enabled = false;
			mrWireframe.enabled = false;

			// Waits while the render target is not created yet; ReadPixels copies from
			// RenderTexture.active, which still points to checkRT.
			while (!checkRT.IsCreated())
				yield return endOfFrame;

			textureB.ReadPixels(new Rect(0, 0, RENDER_TEXTURE_SIZE, RENDER_TEXTURE_SIZE), 0, 0, false);
			textureB.Apply();

			// The previous active render target is restored only after the read-back, because
			// ReadPixels needs checkRT active.
			RenderTexture.active = cRTPrevious;

			// The camera may be destroyed during the waits above, for example when the check is
			// turned off, so the result is dropped then.
			if (wfCam == null)
				yield break;

			wfCam.enabled = false;

			// Checks columns 0 to 3 in rows 3 and 1 of the 4 x 4 result: row 3 must equal colorA
			// and row 1 colorB. Any single mismatch counts as a failed capture.
			bool hadFalsePositive =
				textureB.GetPixel(0, 3) != colorA ||
				textureB.GetPixel(0, 1) != colorB ||
				textureB.GetPixel(3, 3) != colorA ||
				textureB.GetPixel(3, 1) != colorB ||
				textureB.GetPixel(1, 3) != colorA ||
				textureB.GetPixel(2, 3) != colorA ||
				textureB.GetPixel(1, 1) != colorB ||
				textureB.GetPixel(2, 1) != colorB;

			// A clean capture clears the failure streak.
			if (!hadFalsePositive)
			{
				if (wfFalsePositives > 0)
					wfFalsePositives = 0;
			}
			else
			{
				wfFalsePositives++;
				// The result of DetectIfNeeded is stored, so a capture that calls Detect stops
				// StartWireframeCheck from scheduling more.
				wireframeDetected = DetectIfNeeded();
			}

			yield return null;
		}

		/// <summary>
		/// Schedules the first ray cast after raycastInterval seconds; the encrypted name is the
		/// same one NSSQPRLSMMLOOLN schedules and StopRaycastCheck cancels.
		/// </summary>
		private void StartRaycastCheck()
		{
			if (!checkRaycast)
			{
				StopRaycastCheck();
				UpdateServiceContainer();
				return;
			}

			Invoke(StringEncryptor.Decrypt(new byte[] { 119, 48, 110, 224, 128, 122, 66, 111, 31, 222, 247, 133, 74, 253, 61, 130, 0, 201, 63, 79, 9, 124, 120, 34, 25, 130, 128, 203, 241, 130, 218, 208, 112, 248, 232, 175, 66, 196, 122, 196, 171, 82, 108, 78, 200, 59, 249, 236, 227, 121, 232, 187, 32, 76, 176, 89, 122, 81, 158, 130, 68, 229, 21, 106, 98, 46, 72, 39, 151, 184, 139, 9, 78, 63, 45, 90, 190, 189, 121, 55, 1, 160, 223, 217, 113, 14, 199, 200, 84, 214, 106, 7, 210, 89, 156, 107, 195, 211, 48, 48, 237, 193, 61, 80, 217, 232, 200, 240, 182, 181, 60, 132, 185, 53, 5, 76, 138, 16, 208, 110, 152, 111, 96, 232, 228, 78, 160, 4 }, false), raycastInterval);
		}

		/// <summary>
		/// Casts 1.5 units from the detector origin along its local +z on the detector layer only.
		/// The plane at z = 1.4 should be hit, and no hit counts as a failure.
		/// </summary>
		private void NSSQPRLSMMLOOLN()
		{
			// The ray starts inside the box wall; a Unity raycast does not report a collider that
			// contains its origin, so the plane is the expected hit.
			if (Physics.RaycastNonAlloc(detectorGo.transform.position, detectorGo.transform.TransformDirection(Vector3.forward), raycastHits, 1.5f, whLayerMask) > 0)
			{
				if (raycastFalsePositives > 0)
					raycastFalsePositives = 0;
			}
			else
			{
				raycastFalsePositives++;
				// Once Detect fires, the method returns without rescheduling, so the raycast check
				// ends until it is started again.
				if (DetectIfNeeded())
					return;
			}

			// Schedules the next cast after raycastInterval seconds, on both passing and failing
			// runs below the limit.
			Invoke(StringEncryptor.Decrypt(new byte[] { 119, 48, 110, 224, 128, 122, 66, 111, 31, 222, 247, 133, 74, 253, 61, 130, 0, 201, 63, 79, 9, 124, 120, 34, 25, 130, 128, 203, 241, 130, 218, 208, 112, 248, 232, 175, 66, 196, 122, 196, 171, 82, 108, 78, 200, 59, 249, 236, 227, 121, 232, 187, 32, 76, 176, 89, 122, 81, 158, 130, 68, 229, 21, 106, 98, 46, 72, 39, 151, 184, 139, 9, 78, 63, 45, 90, 190, 189, 121, 55, 1, 160, 223, 217, 113, 14, 199, 200, 84, 214, 106, 7, 210, 89, 156, 107, 195, 211, 48, 48, 237, 193, 61, 80, 217, 232, 200, 240, 182, 181, 60, 132, 185, 53, 5, 76, 138, 16, 208, 110, 152, 111, 96, 232, 228, 78, 160, 4 }, false), raycastInterval);
		}

		/// <summary>
		/// Stops a rigidbody run by zeroing its velocity and cancelling the scheduled call; the
		/// capsule stays where it is.
		/// </summary>
		private void StopRigidbodyCheck()
		{
			if (rb)
				rb.velocity = Vector3.zero;

			CancelInvoke(StringEncryptor.Decrypt(new byte[] { 54, 115, 11, 216, 212, 46, 227, 9, 117, 211, 191, 54, 111, 211, 49, 159, 192, 47, 88, 18, 111, 72, 178, 205, 17, 23, 79, 45, 229, 58, 17, 66, 34, 33, 251, 95, 102, 135, 117, 241, 249, 237, 191, 237, 135, 41, 18, 231, 33, 76, 235, 13, 176, 220, 39, 189, 70, 4, 1, 5, 85, 25, 86, 121, 30, 224, 179, 104, 9, 183, 66, 94, 184, 136, 208, 62, 234, 161, 246, 205, 204, 101, 110, 38, 112, 135, 64, 42, 219, 164, 14, 205, 178, 156, 0, 101, 250, 213, 126, 137, 114, 211, 142, 98, 93, 15, 184, 17, 48, 20, 162, 22, 55, 88, 156, 181, 174, 253, 143, 125, 226, 72, 118, 229, 55, 32, 64, 121 }, false));
		}

		/// <summary>
		/// chForce 0 makes Update skip the move, and the scheduled call is cancelled; the capsule
		/// is kept.
		/// </summary>
		private void StopControllerCheck()
		{
			if (ch)
				chForce = 0;

			CancelInvoke(StringEncryptor.Decrypt(new byte[] { 6, 15, 252, 66, 7, 212, 198, 244, 186, 16, 97, 68, 160, 89, 126, 27, 218, 39, 78, 139, 225, 194, 113, 34, 163, 241, 37, 204, 61, 185, 91, 95, 118, 3, 92, 83, 52, 154, 70, 178, 57, 155, 65, 83, 175, 152, 66, 40, 218, 69, 250, 126, 140, 68, 79, 95, 136, 14, 230, 153, 21, 186, 186, 83, 240, 66, 155, 100, 237, 120, 104, 48, 41, 50, 87, 202, 37, 112, 119, 228, 108, 192, 161, 48, 144, 141, 35, 3, 246, 239, 203, 191, 19, 111, 168, 108, 106, 125, 245, 218, 10, 225, 65, 175, 100, 84, 217, 107, 150, 174, 118, 238, 163, 226, 193, 211, 161, 30, 205, 205, 177, 251, 94, 43, 166, 190, 46, 32 }, false));
		}

		/// <summary>
		/// Cancels the scheduled capture; a capture coroutine that is already running finishes on
		/// its own.
		/// </summary>
		private void StopWireframeCheck()
		{
			CancelInvoke(StringEncryptor.Decrypt(new byte[] { 24, 59, 187, 110, 133, 121, 213, 94, 113, 8, 210, 53, 91, 146, 53, 85, 90, 145, 57, 89, 245, 225, 88, 109, 187, 120, 22, 115, 208, 31, 225, 33, 73, 25, 153, 35, 90, 182, 201, 85, 60, 245, 118, 60, 215, 16, 1, 218, 153, 200, 73, 175, 165, 79, 92, 140, 32, 170, 37, 255, 143, 201, 85, 82, 58, 33, 105, 82, 47, 162, 19, 145, 161, 134, 103, 247, 116, 96, 160, 217, 126, 205, 161, 16, 107, 184, 229, 4, 217, 115, 180, 240, 176, 7, 144, 208, 113, 42, 133, 100, 136, 158, 29, 174, 183, 135, 173, 150, 101, 101, 157, 135, 108, 29, 56, 42, 39, 181, 194, 16, 179, 45, 39, 158, 29, 31, 30, 95 }, false));
		}

		private void StopRaycastCheck()
		{
			CancelInvoke(StringEncryptor.Decrypt(new byte[] { 119, 48, 110, 224, 128, 122, 66, 111, 31, 222, 247, 133, 74, 253, 61, 130, 0, 201, 63, 79, 9, 124, 120, 34, 25, 130, 128, 203, 241, 130, 218, 208, 112, 248, 232, 175, 66, 196, 122, 196, 171, 82, 108, 78, 200, 59, 249, 236, 227, 121, 232, 187, 32, 76, 176, 89, 122, 81, 158, 130, 68, 229, 21, 106, 98, 46, 72, 39, 151, 184, 139, 9, 78, 63, 45, 90, 190, 189, 121, 55, 1, 160, 223, 217, 113, 14, 199, 200, 84, 214, 106, 7, 210, 89, 156, 107, 195, 211, 48, 48, 237, 193, 61, 80, 217, 232, 200, 240, 182, 181, 60, 132, 185, 53, 5, 76, 138, 16, 208, 110, 152, 111, 96, 232, 228, 78, 160, 4 }, false));
		}

		/// <summary>
		/// A 2-unit capsule at x = 0.75, z = -1 with gravity off, so the velocity alone moves it
		/// straight toward the wall.
		/// </summary>
		private void CreateRigidbodyTarget()
		{
			GameObject capsule = new GameObject(StringEncryptor.Decrypt(new byte[] { 115, 255, 131, 99, 14, 63, 98, 65, 153, 1, 50, 148, 244, 14, 87, 124, 205, 198, 89, 39, 135, 23, 232, 181, 78, 105, 182, 56, 164, 0, 89, 198, 83, 195, 251, 227, 6, 167, 154, 135, 131, 210, 239, 68, 90, 65, 20, 233, 207, 209, 185, 168, 84, 89, 43, 60, 73, 190, 46, 12, 122, 221, 73, 70, 241, 239, 23, 97, 41, 248, 231, 11, 205, 66, 141, 165, 246, 104, 3, 44, 96, 11, 56, 0, 125, 40, 156, 88, 102, 96, 112, 149, 133, 87, 96, 224, 36, 181, 106, 58, 172, 136, 52, 73, 158, 105, 121, 200, 157, 169, 194, 169, 193, 250, 12, 231, 191, 199, 48, 195, 245, 157, 38, 45, 255, 142, 36, 112 }, false));
			capsule.AddComponent<CapsuleCollider>().height = 2;
			capsule.layer = whLayer;
			capsule.transform.parent = detectorGo.transform;
			capsule.transform.localPosition = new Vector3(0.75f, 0f, -1f);

			rb = capsule.AddComponent<Rigidbody>();
			rb.useGravity = false;
		}

		/// <summary>
		/// Same capsule shape on the mirrored side at x = -0.75, with a CharacterController that
		/// Update moves directly.
		/// </summary>
		private void CreateControllerTarget()
		{
			var capsule = new GameObject(StringEncryptor.Decrypt(new byte[] { 98, 19, 140, 79, 214, 86, 67, 198, 209, 212, 47, 44, 54, 103, 221, 195, 155, 212, 145, 77, 213, 28, 6, 174, 217, 145, 163, 47, 184, 88, 154, 178, 79, 201, 242, 26, 92, 213, 163, 119, 16, 57, 228, 229, 75, 16, 153, 250, 253, 162, 139, 107, 152, 30, 96, 69, 109, 10, 136, 80, 114, 24, 154, 91, 114, 156, 115, 138, 231, 156, 186, 103, 135, 104, 16, 242, 206, 53, 177, 76, 163, 53, 200, 109, 2, 11, 54, 39, 211, 142, 114, 126, 103, 216, 251, 35, 180, 235, 82, 51, 47, 94, 88, 58, 62, 251, 94, 135, 77, 15, 24, 153, 99, 232, 84, 75, 104, 247, 183, 183, 239, 174, 51, 127, 185, 255, 44, 71 }, false));
			capsule.AddComponent<CapsuleCollider>().height = 2f;
			capsule.layer = whLayer;
			capsule.transform.parent = detectorGo.transform;
			capsule.transform.localPosition = new Vector3(-0.75f, 0f, -1f);

			ch = capsule.AddComponent<CharacterController>();
		}

		/// <summary>
		/// Removes the rigidbody capsule and clears the field, so the next run creates a new one.
		/// </summary>
		private void DestroyRigidbodyTarget()
		{
			if (!rb)
				return;

			Destroy(rb.gameObject);
			rb = null;
		}

		private void DestroyControllerTarget()
		{
			if (!ch)
				return;

			Destroy(ch.gameObject);
			ch = null;
		}

		/// <summary>
		/// Reports true and calls Detect when any of the four counters is strictly above
		/// maxFalsePositives. Example: with 3, the fourth consecutive failure of one check triggers
		/// it; with 0, the first failure does. With 255, no byte counter can exceed the limit, and
		/// a counter at 255 wraps to 0 on its next increment.
		/// </summary>
		private bool DetectIfNeeded()
		{
			bool detected = false;

			if (controllerFP > maxFalsePositives || rigidbodyFP > maxFalsePositives ||
			    wfFalsePositives > maxFalsePositives || raycastFalsePositives > maxFalsePositives)
			{
				Detect();
				detected = true;
			}

			return detected;
		}

		#region static colors checker
		/// <summary>
		/// Random.Range with integer bounds excludes the upper value, so each channel is 0 to 255;
		/// alpha is always fully opaque.
		/// </summary>
		private static Color32 RandomColor32()
		{
			return new Color32((byte)Random.Range(0, 256), (byte)Random.Range(0, 256), (byte)Random.Range(0, 256), 255);
		}

		/// <summary>
		/// True only when all three colour channels differ by less than diff; alpha is ignored.
		/// Bytes are subtracted as ints, so the difference can be negative before Abs.
		/// </summary>
		private static bool Color32InBounds(Color32 a, Color32 b, int diff)
		{
			return (System.Math.Abs(a.r - b.r) < diff && System.Math.Abs(a.g - b.g) < diff && System.Math.Abs(a.b - b.b) < diff);
		}
		#endregion


		#endregion
	}
}
