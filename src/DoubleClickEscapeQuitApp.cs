/*
 * Quits the app on a second Escape press. The first press records Time.time and shows the quit
 * tip; once 2 s pass, CountDown returns to 0 and the next press starts over.
 */
using MXFramework.UI;
using UnityEngine;

public class DoubleClickEscapeQuitApp : MonoBehaviour
{
	private bool IsTiming;

	private float CountDown;

	private void Update()
	{
		EixtDetection();
	}

	private void EixtDetection()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (CountDown == 0f)
			{
				CountDown = Time.time;
				IsTiming = true;
				Singleton<UIManager>.Instance.OpenUIAnew(EnumUIType.TipsDoubleClickEscapeQuitApp);
			}
			else
			{
				Application.Quit();
			}
		}
		if (IsTiming && Time.time - CountDown > 2f)
		{
			CountDown = 0f;
			IsTiming = false;
		}
	}
}
