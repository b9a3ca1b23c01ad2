using MXFramework.UI;
using UnityEngine;

public class DetectLeaveApp : MonoBehaviour
{
	private UserModel mUserModel;

	private bool isPause;

	private bool isFocus;

	private void Start()
	{
		mUserModel = ModelMgr.Instance.GetModel<UserModel>();
	}

	private void OnEnable()
	{
		isPause = false;
		isFocus = false;
	}

	/// <summary>
	/// The argument is not used, so this handles both pause and resume. The first call reports
	/// leaving, and later calls only arm the return.
	/// </summary>
	private void OnApplicationPause()
	{
		if (!isPause)
		{
			mUserModel.UpdateValue("DetectLeaveApp", value: true);
		}
		else
		{
			isFocus = true;
		}
		isPause = true;
	}

	private void OnApplicationFocus()
	{
		// Return is reported only on focus after a pause, and it clears both flags.
		if (isFocus)
		{
			isPause = false;
			isFocus = false;
			mUserModel.UpdateValue("DetectLeaveApp", value: false);
		}
		if (isPause)
		{
			isFocus = true;
		}
	}
}
