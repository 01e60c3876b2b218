/*
 * Drives SRDebugger's screenshot capture and profiler listeners through frames of the running
 * game, adding them as a host would. Each test starts the game, plays half a second so the scene
 * is up, then checks what the parts report over the next frames.
 */
using System.Collections.Generic;
using SRDebugger.Internal;
using SRDebugger.Profiler;
using UnityEngine;
using Xunit;

/// <summary>
/// The SRDebugger parts, added as a host would (nothing in the game adds them).
/// </summary>
public class DebuggerTests : PlayerTest
{
	[Fact]
	public void AScreenshotIsTakenAsPngAtTheEndOfTheFrame()
	{
		Start();
		Play("wait 0.5");
		BugReportScreenshotUtil.ScreenshotData = null;
		// Capture waits for the end of the frame, so no data exists until a frame is played.
		GameSingleton.inst.StartCoroutine(BugReportScreenshotUtil.ScreenshotCaptureCo());
		Assert.Null(BugReportScreenshotUtil.ScreenshotData);
		Play("wait 0.01");
		byte[] png = BugReportScreenshotUtil.ScreenshotData;
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png[0..4]);
		// The header's width and height: the portrait screen, 720 x 1280.
		Assert.Equal(new byte[] { 0, 0, 2, 208, 0, 0, 5, 0 }, png[16..24]);
		// A second capture with data still set prints the override warning with no frame played in
		// between.
		GameSingleton.inst.StartCoroutine(BugReportScreenshotUtil.ScreenshotCaptureCo());
		Assert.Contains("warning: [SRDebugger] Warning, overriding existing screenshot data.", Output.ToString());
	}

	[Fact]
	public void TheCameraListenerReportsEachRenderUntilNobodyListens()
	{
		Start();
		Play("wait 0.5");
		Camera camera = GameSingleton.inst.cameraGame;
		ProfilerCameraListener listener = camera.gameObject.AddComponent<ProfilerCameraListener>();
		List<double> durations = new List<double>();
		listener.RenderDurationCallback = (sender, seconds) =>
		{
			Assert.Same(camera, sender.Camera);
			durations.Add(seconds);
		};
		Play("wait 0.05");
		// At 60 frames a second, 0.05 s is three frames, so three renders are reported.
		Assert.Equal(3, durations.Count);
		Assert.All(durations, d => Assert.InRange(d, 0, 1));
		listener.RenderDurationCallback = null;
		Play("wait 0.05");
		// With no callback left the listener is gone, and a destroyed component reads as null.
		Assert.True(listener == null);
		Assert.Equal(3, durations.Count);
	}

	[Fact]
	public void TheLateUpdateListenerForwardsEachFrame()
	{
		Start();
		Play("wait 0.5");
		ProfilerLateUpdateListener listener = new GameObject("Profiler").AddComponent<ProfilerLateUpdateListener>();
		Play("wait 0.05");
		int calls = 0;
		listener.OnLateUpdate = () => calls++;
		Play("wait 0.05");
		Assert.Equal(3, calls);
	}
}
