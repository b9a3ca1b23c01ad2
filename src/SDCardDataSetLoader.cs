/*
 * Loads a Vuforia image-target data set from StreamingAssets. Start parses the XML for ImageTarget
 * names, clones VideoManager for each name containing "video_" and sets the static initDone.
 * Update then waits for initDone and for Vuforia to be enabled, and creates the data set once. It
 * retries Load every frame until it succeeds, then activates the set and renames and equips the
 * trackable objects.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Vuforia;

public class SDCardDataSetLoader : MonoBehaviour
{
	private DataSet m_Dataset;

	private ObjectTracker tracker;

	private bool Bool_Loaded;

	private string xmlPath;

	public string xmlName;

	public GameObject VideoManager;

	/// <summary>
	/// Being static, this value is shared across instances and lasts across scene loads.
	/// </summary>
	public static bool initDone = false;

	private int ImageTargetCount;

	private List<string> ModelName = new List<string>();

	private void Start()
	{
		ModelName.Clear();
		ImageTargetCount = 0;
		xmlPath = Application.streamingAssetsPath + "/Vuforia/13Professions.xml";
		GetXML(xmlPath);
		LoadModel();
	}

	private void Update()
	{
		if (!initDone || !VuforiaRuntimeUtilities.IsVuforiaEnabled() || Bool_Loaded)
		{
			return;
		}
		if (m_Dataset == null)
		{
			tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
			m_Dataset = tracker.CreateDataSet();
		}
		// Once this is true, the check at the top returns early on every later frame; while it is
		// false, Load is retried each frame.
		Bool_Loaded = m_Dataset.Load(xmlPath, VuforiaUnity.StorageType.STORAGE_ABSOLUTE);
		if (!Bool_Loaded)
		{
			return;
		}
		tracker.ActivateDataSet(m_Dataset);
		// Each object still named "New Game Object" takes the name of its own trackable.
		foreach (GameObject target in (GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
		{
			if (target.name == "New Game Object")
			{
				target.name = target.GetComponent<TrackableBehaviour>().TrackableName;
				target.AddComponent<TurnOffBehaviour>();
				target.AddComponent<DefaultTrackableEventHandler>();
			}
		}
	}

	private void LoadModel()
	{
		// Walks ModelName from the last entry to the first, so the clones appear in reverse XML
		// order.
		for (int i = ImageTargetCount; i > 0; i--)
		{
			if (ModelName[i - 1].Contains("video_"))
			{
				print("video~~~~~~");
				GameObject videoManagerClone = Object.Instantiate(VideoManager);
				videoManagerClone.name = ModelName[i - 1] + "(Clone)";
			}
		}
		initDone = true;
	}

	private void GetXML(string path)
	{
		int count = 0;
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.Load(path);
		// Names come from elements two levels below the QCARConfig root whose tag is ImageTarget.
		foreach (XmlElement section in xmlDocument.SelectSingleNode("QCARConfig").ChildNodes)
		{
			Debug.Log("NAME :" + section.Name);
			foreach (XmlElement element in section.ChildNodes)
			{
				if (element.Name == "ImageTarget")
				{
					count++;
					Debug.Log("VALUE :" + element.GetAttribute("name"));
					ModelName.Add(element.GetAttribute("name"));
				}
			}
		}
		Debug.Log(count);
		ImageTargetCount = count;
	}

	private IEnumerator LoadMainGameObject(string path)
	{
		WWW bundle = new WWW(path);
		yield return bundle;
		yield return Object.Instantiate(bundle.assetBundle.mainAsset);
		bundle.assetBundle.Unload(unloadAllLoadedObjects: false);
	}

	public void BackButton()
	{
		Application.LoadLevel(0);
	}
}
