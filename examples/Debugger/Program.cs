using System;
using System.IO;
using SRDebugger.Internal;
using SRDebugger.Profiler;
using UnityEngine;

/// <summary>
/// Does the SRDebugger asset's part for the parts in src/SRDebugger (a stand-in host, like the
/// player): times the game camera's renders, forwards LateUpdate and takes a screenshot.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Start();
		Host.Run(0.5f);

		ProfilerCameraListener cameraListener = GameSingleton.inst.cameraGame.gameObject.AddComponent<ProfilerCameraListener>();
		cameraListener.RenderDurationCallback = (listener, seconds) => Console.WriteLine("render " + listener.Camera.name + " " + seconds + " s");
		int lateUpdates = 0;
		ProfilerLateUpdateListener lateUpdateListener = new GameObject("Profiler").AddComponent<ProfilerLateUpdateListener>();
		lateUpdateListener.OnLateUpdate = () => lateUpdates++;
		Host.Run(0.1f);
		Console.WriteLine("late updates: " + lateUpdates);

		cameraListener.RenderDurationCallback = null;
		Host.Run(0.1f);
		Console.WriteLine("camera listener removed: " + (cameraListener == null));

		GameSingleton.inst.StartCoroutine(BugReportScreenshotUtil.ScreenshotCaptureCo());
		Host.Frame();
		string file = args.Length > 0 ? args[0] : "screenshot.png";
		File.WriteAllBytes(file, BugReportScreenshotUtil.ScreenshotData);
		Console.WriteLine("screenshot: " + file + ", " + BugReportScreenshotUtil.ScreenshotData.Length + " bytes");
	}
}
