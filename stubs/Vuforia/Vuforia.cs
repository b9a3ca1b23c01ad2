// Stand-in for the Vuforia AR SDK: a data set read from its XML, one trackable object per image
// target, and the host's camera (TrackerManager.See) finding a target of an active data set.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace Vuforia
{
    public static class VuforiaRuntimeUtilities
    {
        public static bool IsVuforiaEnabled() => true;
    }

    public static class VuforiaUnity
    {
        public enum StorageType
        {
            STORAGE_APP,
            STORAGE_APPRESOURCE,
            STORAGE_ABSOLUTE
        }
    }

    public class TrackerManager
    {
        public static TrackerManager Instance { get; } = new TrackerManager();

        readonly ObjectTracker objectTracker = new ObjectTracker();

        public T GetTracker<T>() where T : class => objectTracker as T;

        /// <summary>The host's camera finds the image target of that name; false when no active data set has it.</summary>
        public static bool See(string targetName)
        {
            var found = Instance.objectTracker.active.SelectMany(d => d.trackables)
                .Where(t => t && t.gameObject.activeInHierarchy && t.TrackableName == targetName).ToList();
            foreach (var trackable in found) trackable.Found();
            return found.Count > 0;
        }
    }

    public class ObjectTracker
    {
        internal readonly List<DataSet> active = new List<DataSet>();

        public DataSet CreateDataSet() => new DataSet();

        public bool ActivateDataSet(DataSet dataSet)
        {
            if (!active.Contains(dataSet)) active.Add(dataSet);
            return true;
        }
    }

    public class DataSet
    {
        internal readonly List<TrackableBehaviour> trackables = new List<TrackableBehaviour>();

        public bool Load(string path, VuforiaUnity.StorageType storageType)
        {
            if (!File.Exists(path)) return false;
            var document = new XmlDocument();
            document.Load(path);
            foreach (XmlElement target in document.GetElementsByTagName("ImageTarget"))
            {
                var trackable = new GameObject().AddComponent<TrackableBehaviour>();
                trackable.TrackableName = target.GetAttribute("name");
                trackables.Add(trackable);
            }
            return true;
        }
    }

    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status
        {
            NOT_FOUND,
            DETECTED,
            TRACKED
        }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public string TrackableName { get; internal set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) => handlers.Add(handler);

        internal void Found()
        {
            foreach (var handler in handlers.ToList()) handler.OnTrackableStateChanged(Status.NOT_FOUND, Status.DETECTED);
            foreach (var handler in handlers.ToList()) handler.OnTrackableStateChanged(Status.DETECTED, Status.TRACKED);
        }
    }

    /// <summary>Hides the target's mesh in Vuforia; there is no mesh here, so it does nothing.</summary>
    public class TurnOffBehaviour : MonoBehaviour
    {
    }
}
