using CodeStage.AntiCheat.Detectors;
using UnityEngine;

// The host's part: start detection from code, then play some simulated seconds of the game.
bool reported = false;
WallHackDetector.StartDetection(() =>
{
	reported = true;
	System.Console.WriteLine("Wall hack detected.");
});

Engine.Run(10f);
System.Console.WriteLine(reported ? "A wall hack was reported." : "No wall hack was reported.");
