/*
 * Tests drive WallHackDetector through simulated time with Engine.Run and through
 * SceneManager.LoadScene, and check the outcome by counting calls to Report and by reading the
 * captured console output. Each test gets a new instance whose constructor sends Console output to
 * a StringWriter. Dispose then clears the static detector, destroys every GameObject made by Place
 * and restores the previous writer. Detectors are either started from code with StartDetection or
 * placed as components on a new GameObject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using CodeStage.AntiCheat.Detectors;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Security.Tests
{
	/// <summary>
	/// The detector as a game uses it, with Engine running the frames. The tests share static state,
	/// so they stand in one class, which runs them one at a time, and each cleans up what it made.
	/// </summary>
	public class WallHackDetectorTests : IDisposable
	{
		/// <summary>
		/// Captured during field initialisation, before the constructor redirects Console, so
		/// Dispose can put the real writer back.
		/// </summary>
		private readonly TextWriter previousOut = Console.Out;
		private readonly StringWriter console = new StringWriter();
		/// <summary>
		/// Holds every GameObject made by Place, so Dispose can destroy them and none carry into
		/// the next test.
		/// </summary>
		private readonly List<GameObject> placed = new List<GameObject>();
		/// <summary>
		/// Starts at zero in every test, because each test runs on a new instance of the class.
		/// </summary>
		private int reports;

		public WallHackDetectorTests()
		{
			Console.SetOut(console);
		}

		public void Dispose()
		{
			// Clears StaticInstance first, so the next test starts with none, which the first test
			// asserts before starting.
			WallHackDetector.Dispose();
			foreach (GameObject go in placed)
				UnityEngine.Object.Destroy(go);

			Console.SetOut(previousOut);
		}

		private void Report()
		{
			reports++;
		}

		private WallHackDetector Place()
		{
			GameObject go = new GameObject("Placed");
			placed.Add(go);
			return go.AddComponent<WallHackDetector>();
		}

		/// <summary>
		/// Keeps this method's strong references in its own frame, so once it returns only the
		/// WeakReference points at the detector and a collection can reclaim it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private WeakReference StartAndDispose()
		{
			WallHackDetector.StartDetection(Report);
			WeakReference detector = new WeakReference(WallHackDetector.StaticInstance);
			WallHackDetector.Dispose();
			return detector;
		}

		private int Logged(string level)
		{
			// A line counts only if it begins with the level text, such as "Warning:"; the same
			// text later in a line is not counted.
			return console.ToString().Split('\n').Count(line => line.StartsWith(level));
		}

		[Fact]
		public void StartFromCodeMakesTheDetectorAndReportsAWallHack()
		{
			Assert.Null(WallHackDetector.StaticInstance);
			WallHackDetector.StartDetection(Report);
			Assert.NotNull(WallHackDetector.StaticInstance);

			Engine.Run(10f);
			Assert.Equal(1, reports);
		}

		[Fact]
		public void ControllerCheckAloneReportsAWallHack()
		{
			WallHackDetector detector = Place();
			detector.CheckRigidbody = false;
			detector.CheckWireframe = false;
			detector.CheckRaycast = false;
			WallHackDetector.StartDetection(Report);

			// The rigidbody check would report at about 8 s, the controller check at about 13 s.
			Engine.Run(10f);
			Assert.Equal(0, reports);
			Engine.Run(5f);
			Assert.Equal(1, reports);
		}

		[Fact]
		public void PlacedDetectorStartsByItselfAndNotifiesItsListener()
		{
			Place().detectionListeners.AddListener(Report);

			Engine.Run(10f);
			Assert.Equal(1, reports);
		}

		[Fact]
		public void StartWithoutDetectorLogsAnErrorAndMakesNothing()
		{
			// With no listener and no placed detector, the start logs one error and creates
			// nothing.
			WallHackDetector.StartDetection();

			Assert.Equal(1, Logged("Error:"));
			Assert.Null(WallHackDetector.StaticInstance);
		}

		[Fact]
		public void StopDetectionEndsReportsAndDisposeClearsTheInstance()
		{
			WallHackDetector.StartDetection(Report);
			Engine.Run(1f);
			WallHackDetector.StopDetection();
			Engine.Run(20f);
			Assert.Equal(0, reports);

			WallHackDetector.Dispose();
			Assert.Null(WallHackDetector.StaticInstance);
		}

		[Fact]
		public void DisabledDetectorPausesAndGoesOnWhenEnabled()
		{
			WallHackDetector.StartDetection(Report);
			Engine.Run(1f);
			WallHackDetector.StaticInstance.enabled = false;
			Engine.Run(30f);
			Assert.Equal(0, reports);

			WallHackDetector.StaticInstance.enabled = true;
			Engine.Run(10f);
			Assert.Equal(1, reports);
		}

		[Fact]
		public void CheckSwitchedOffAtRunTimeStopsAndTheControllerCheckReportsLater()
		{
			WallHackDetector.StartDetection(Report);
			Engine.Run(1f);
			// The rigidbody check is switched off 1 s in, so nothing is reported by 11 s, and the
			// controller check, at about 13 s, reports by 16 s.
			WallHackDetector.StaticInstance.CheckRigidbody = false;

			Engine.Run(10f);
			Assert.Equal(0, reports);
			Engine.Run(5f);
			Assert.Equal(1, reports);
		}

		[Fact]
		public void SceneLoadDisposesADetectorUnlessItPersists()
		{
			// A disposed detector is let go of, so no later scene load reaches it.
			WeakReference disposed = StartAndDispose();
			// Collects and waits for finalizers so that IsAlive reflects whether anything still
			// holds the detector.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Assert.False(disposed.IsAlive);

			WallHackDetector.StartDetection(Report);
			SceneManager.LoadScene("Next");
			Assert.Null(WallHackDetector.StaticInstance);

			WallHackDetector.StartDetection(Report);
			WallHackDetector.StaticInstance.persist = true;
			SceneManager.LoadScene("Next");
			Engine.Run(10f);
			Assert.Equal(1, reports);
		}

		[Fact]
		public void ReportComesOnTheFirstPassOverTheLimit()
		{
			// With a limit of 1, the pass at about 2 s gives no report by 3 s, and the second pass
			// at about 4 s reports by 5 s.
			WallHackDetector.StartDetection(Report, Vector3.zero, 1);

			// The rigidbody passes through the wall at about 2 s and again at about 4 s.
			Engine.Run(3f);
			Assert.Equal(0, reports);
			Engine.Run(2f);
			Assert.Equal(1, reports);
		}

		[Fact]
		public void StartGuardsWarnAndKeepOneRun()
		{
			WallHackDetector detector = Place();
			WallHackDetector.StartDetection();
			// A start with no listener leaves the placed detector disabled, and a later start with
			// a listener does not make it report.
			Assert.False(detector.enabled);

			WallHackDetector.StartDetection(Report);
			Engine.Run(10f);
			Assert.Equal(0, reports);

			int secondReports = 0;
			detector.enabled = true;
			WallHackDetector.StartDetection(Report);
			WallHackDetector.StartDetection(() => secondReports++);
			Engine.Run(10f);
			Assert.Equal(1, reports);
			Assert.Equal(0, secondReports);
			// Warnings add up over the whole test, so three are expected in total.
			Assert.Equal(3, Logged("Warning:"));
		}

		[Fact]
		public void SecondDetectorIsAnExtraCopyThatGoesOnSceneLoad()
		{
			WallHackDetector.StartDetection(Report);
			WallHackDetector first = WallHackDetector.StaticInstance;
			WallHackDetector second = Place();
			Assert.Same(first, WallHackDetector.StaticInstance);
			Assert.Equal(1, Logged("Warning:"));

			SceneManager.LoadScene("Next");
			// Uses == rather than Assert.Null, because Unity's equality treats a destroyed object
			// as null while the C# reference itself remains.
			Assert.True(second == null);
			Assert.True(first != null);
			Assert.Same(first, WallHackDetector.StaticInstance);
		}
	}
}
