/*
 * Times each render of the attached camera. OnPreCull starts a stopwatch, and OnPostRender reads
 * the elapsed seconds, resets the stopwatch and passes the listener and the duration to
 * RenderDurationCallback. If no callback is assigned, the component destroys itself after its
 * first timed frame.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace SRDebugger.Profiler
{
    using System.Diagnostics;

    [RequireComponent(typeof(Camera))]
    public class ProfilerCameraListener : MonoBehaviour
    {
        private Camera _camera;
        private Stopwatch _stopwatch;

        public Action<ProfilerCameraListener, double> RenderDurationCallback;

        protected Stopwatch Stopwatch
        {
            // Created on first use and then reused for every frame.
            get { return _stopwatch ?? (_stopwatch = new Stopwatch()); }
        }

        public Camera Camera
        {
            get { return _camera == null ? (_camera = GetComponent<Camera>()) : _camera; }
        }

        private void OnPreCull()
        {
            if (!isActiveAndEnabled)
            {
                return;
            }

            // Start timing camera render time
            Stopwatch.Start();
        }

        private void OnPostRender()
        {
            if (!isActiveAndEnabled)
            {
                return;
            }

            // Get the execution time
            double renderDuration = Stopwatch.Elapsed.TotalSeconds;

            // Stop timing
            Stopwatch.Stop();
            // Resetting makes each frame's timing start from zero instead of adding to the last
            // one.
            Stopwatch.Reset();

            if (RenderDurationCallback == null)
            {
                Destroy(this);
                return;
            }

            // Pass camera and duration back via a callback (avoid doing work
            // inside Unity messages)
            RenderDurationCallback(this, renderDuration);
        }
    }
}
