/*
 * Reports the app being left and returned to through the "DetectLeaveApp" value in UserModel. Each
 * pause sets it to true. It goes back to false on the first focus callback after a pause has been
 * followed by a resume.
 */
using MXFramework.UI;
using UnityEngine;

public class DetectLeaveApp : MonoBehaviour
{
	private UserModel mUserModel;

	private bool isPause;

	private bool isFocus;

	private void Awake()
	{
		mUserModel = ModelMgr.Instance.GetModel<UserModel>();
	}

	private void OnEnable()
	{
		isPause = false;
		isFocus = false;
	}

	/// <summary>
	/// A pause reports leaving; a resume after a pause arms the return.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			mUserModel.UpdateValue("DetectLeaveApp", value: true);
		}
		else if (isPause)
		{
			isFocus = true;
		}
		isPause = pauseStatus;
	}

	private void OnApplicationFocus()
	{
		if (isFocus)
		{
			isPause = false;
			isFocus = false;
			mUserModel.UpdateValue("DetectLeaveApp", value: false);
		}
		// Focus arriving while the app is still paused also arms isFocus, so the next focus call
		// clears the flag.
		if (isPause)
		{
			isFocus = true;
		}
	}
}
