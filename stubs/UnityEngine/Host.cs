// Stand-in-only API of the engine stand-in: what the player and the tests use to drive Unity's place (frames, taps, scenes, the screen).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>Drives the engine stand-in: output, scenes, frames, taps, orientation, prefabs, the screen and reset.</summary>
    public static class Host
    {
        private static string s_persistentDataPath;

        /// <summary>Where Debug.Log and the other stand-ins print; Console.Out by default.</summary>
        public static TextWriter Output = Console.Out;

        /// <summary>Writes one line to <see cref="Output"/>.</summary>
        public static void Print(string line)
        {
            Output.WriteLine(line);
        }

        /// <summary>What Application.persistentDataPath returns; default &lt;LocalApplicationData&gt;/player-data.</summary>
        public static string PersistentDataPath
        {
            get
            {
                return s_persistentDataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "player-data");
            }
            set { s_persistentDataPath = value; }
        }

        /// <summary>Registers the build of a scene: it makes the scene's objects when SceneManager.LoadScene(name) loads it.</summary>
        public static void RegisterScene(string name, Action build) { World.RegisterScene(name, build); }

        /// <summary>Runs one frame of 1/60 s; a pending scene load is done at its end.</summary>
        public static void Frame() { World.Frame(); }

        /// <summary>Runs ceil(seconds * 60) frames.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-6);
            for (int i = 0; i < frames; i++) World.Frame();
        }

        /// <summary>Puts the mouse at that pixel; the button is down on the next frame and up on the frame after.</summary>
        public static void Tap(Vector2 screenPosition)
        {
            Input.s_mousePosition = screenPosition;
            Input.s_tapPending = true;
        }

        /// <summary>Sets Input.deviceOrientation; landscape also turns the screen to 1280 x 720, portrait back to 720 x 1280.</summary>
        public static void SetDeviceOrientation(DeviceOrientation o)
        {
            Input.s_deviceOrientation = o;
            bool landscape = o == DeviceOrientation.LandscapeLeft || o == DeviceOrientation.LandscapeRight;
            World.Orientation = landscape ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
            World.ScreenWidth = landscape ? 1280 : 720;
            World.ScreenHeight = landscape ? 720 : 1280;
        }

        /// <summary>A GameObject that is an asset: in no scene, never gets messages; only Instantiate's clones live.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.m_asset = true;
            return go;
        }

        /// <summary>What the screen shows: each active text, then each visible sprite with its screen position.</summary>
        public static List<string> DescribeScreen() { return ScreenDescriber.Describe(); }

        /// <summary>Destroys every object (kept ones too), clears the pending load, coroutines, invokes, input, time and orientation.</summary>
        public static void Reset() { World.Reset(); }
    }
}
