using UnityEngine;
using MXFramework.UI;
using Vuforia;

/// <summary>
/// 识别目标事件：找到目标时把目标名发给 UserModel
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    private TrackableBehaviour mTrackableBehaviour;

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour != null)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED || newStatus == TrackableBehaviour.Status.TRACKED)
        {
            ModelMgr.Instance.GetModel<UserModel>().UpdateValue(Names.FoundID, mTrackableBehaviour.TrackableName);
        }
    }
}
