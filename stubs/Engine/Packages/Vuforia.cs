// Stand-in for Vuforia: the runtime's start and the image targets' tracking handler, which shows the
// target's content when tracked and hides it otherwise. No camera is read.
using UnityEngine;

namespace Vuforia
{
    public class VuforiaRuntime
    {
        public static VuforiaRuntime Instance { get; } = new VuforiaRuntime();
        public bool initialized;
        public void InitVuforia() => initialized = true;
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, LIMITED, DETECTED, TRACKED, EXTENDED_TRACKED }
    }

    public class DefaultTrackableEventHandler : MonoBehaviour
    {
        public TrackableBehaviour.Status status;

        public virtual void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
        {
            status = newStatus;
            bool found = newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED || newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED;
            foreach (Renderer r in GetComponentsInChildren<Renderer>(true)) r.enabled = found;
        }
    }
}
