/*
 * Detail panel for a recognized target. Start finds its child controls by path, hides the player
 * and slides PanelMain in from x = 1000. AudionPath must be set before Start runs, because Start
 * either loads the clip from Resources or hides the audio button for "Audion/Null". While playing,
 * Update mirrors the playback position on the slider until the source stops. Closing slides the
 * panel out and stops the audio, then either destroys the object or reports its name through
 * UserModel.
 */
using DG.Tweening;
using MXFramework.UI;
using UnityEngine;
using UnityEngine.UI;

public class Particulars : MonoBehaviour
{
	private Button btnClose;

	private Button btnShare;

	private Button btnAudion;

	private Button btnCloseAudion;

	private bool isPlay;

	/// <summary>
	/// The value "Audion/Null" means the target has no audio. Start and CloseAudion both compare
	/// against it.
	/// </summary>
	private string audionPath = "Audion/Null";

	private UserModel mUserModel;

	private GameObject audionButton;

	private AudioClip clip;

	private AudioSource audioSource;

	private GameObject panel;

	private Slider progressbar;

	private Text songMaxTime;

	private GameObject playPanel;

	public string AudionPath
	{
		get
		{
			return audionPath;
		}
		set
		{
			audionPath = value;
		}
	}

	public bool isDestroy { get; set; }

	private void Start()
	{
		mUserModel = ModelMgr.Instance.GetModel<UserModel>();
		panel = base.transform.Find("PanelMain").gameObject;
		panel.transform.localPosition = new Vector3(1000f, 0f, 0f);
		audionButton = base.transform.Find("PanelMain/Panel/AudionButton").gameObject;
		progressbar = base.transform.Find("PanelMain/PlayPanel/Slider").GetComponent<Slider>();
		songMaxTime = base.transform.Find("PanelMain/PlayPanel/MaxTime").GetComponent<Text>();
		songMaxTime.text = "00:00";
		progressbar.value = 0f;
		audioSource = base.gameObject.GetComponent<AudioSource>();
		if (audioSource == null)
		{
			audioSource = base.gameObject.AddComponent<AudioSource>();
		}
		audioSource.playOnAwake = false;
		playPanel = base.transform.Find("PanelMain/PlayPanel").gameObject;
		playPanel.SetActive(false);
		btnClose = base.transform.Find("PanelMain/Panel/CloseButton/BtnClose").GetComponent<Button>();
		btnClose.onClick.AddListener(delegate
		{
			// The name is reported before the slide-out starts, so listeners hear of the close 0.2
			// s before the final "CloseImagesDiscernTarget" report or the destroy.
			mUserModel.UpdateValue("CloseImagesDiscernTargetDetails", base.transform.name);
			CloseUiPanelAnimation();
		});
		btnShare = base.transform.Find("PanelMain/Panel/ShareButton/BtnShare").GetComponent<Button>();
		btnShare.onClick.AddListener(delegate
		{
			Singleton<UIManager>.Instance.OpenUI(EnumUIType.PanelShare);
		});
		btnAudion = base.transform.Find("PanelMain/Panel/AudionButton/BtnAudion").GetComponent<Button>();
		btnAudion.onClick.AddListener(PlayAudion);
		btnCloseAudion = base.transform.Find("PanelMain/PlayPanel/CloseAudion").GetComponent<Button>();
		btnCloseAudion.onClick.AddListener(CloseAudion);
		if (AudionPath.Equals("Audion/Null"))
		{
			audionButton.SetActive(false);
			print("AudionPath:" + AudionPath);
		}
		else
		{
			clip = (AudioClip)Resources.Load(AudionPath, typeof(AudioClip));
		}
		OpenUiPanelAnimation();
	}

	private void Update()
	{
		if (isPlay && clip && audioSource)
		{
			progressbar.maxValue = clip.length;
			progressbar.value = audioSource.time;
			// Playback that ends by itself is caught here, and the player is reset the same way
			// the close button resets it.
			if (!audioSource.isPlaying)
			{
				CloseAudion();
			}
		}
	}

	private void PlayAudion()
	{
		if (!clip)
		{
			return;
		}
		playPanel.SetActive(true);
		audionButton.SetActive(false);
		audioSource.clip = clip;
		audioSource.Play();
		// Minutes and seconds come from whole seconds, so a 125.7 s clip shows "02:05".
		songMaxTime.text = ((int)clip.length / 60).ToString("00") + ":" + ((int)clip.length % 60).ToString("00");
		isPlay = true;
	}

	private void CloseAudion()
	{
		isPlay = false;
		playPanel.SetActive(false);
		audionButton.SetActive(!AudionPath.Equals("Audion/Null"));
		audioSource.Stop();
		songMaxTime.text = "00:00";
	}

	public void OpenUiPanelAnimation()
	{
		panel.GetComponent<RectTransform>().DOAnchorPos(Vector3.zero, 0.2f);
	}

	public void CloseUiPanelAnimation()
	{
		panel.GetComponent<RectTransform>().DOAnchorPos(new Vector3(1000f, 0f, 0f), 0.2f).OnComplete(delegate
		{
			CloseAudion();
			// isDestroy chooses between destroying this object and keeping it while reporting its
			// name under "CloseImagesDiscernTarget".
			if (isDestroy)
			{
				Object.Destroy(base.gameObject);
			}
			else
			{
				mUserModel.UpdateValue("CloseImagesDiscernTarget", base.transform.name);
			}
		});
	}
}
