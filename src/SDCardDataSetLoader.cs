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

	public static bool initDone = false;

	private int ImageTargetCount;

	private List<string> ModelName = new List<string>();

	private void Start()
	{
		ModelName.Clear();
		ImageTargetCount = 0;
		// The same XML is parsed here for target names and later loaded by Vuforia as an absolute
		// path.
		xmlPath = Application.streamingAssetsPath + "/Vuforia/13Professions.xml";
		GetXML(xmlPath);
		LoadModel();
	}

	private void Update()
	{
		// Waits until LoadModel has set initDone and Vuforia is running. Bool_Loaded stops further
		// work after a successful load; a failed Load is tried again next frame.
		if (!initDone || !VuforiaRuntimeUtilities.IsVuforiaEnabled() || Bool_Loaded)
		{
			return;
		}
		if (m_Dataset == null)
		{
			tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
			m_Dataset = tracker.CreateDataSet();
		}
		Bool_Loaded = m_Dataset.Load(xmlPath, VuforiaUnity.StorageType.STORAGE_ABSOLUTE);
		if (!Bool_Loaded)
		{
			return;
		}
		tracker.ActivateDataSet(m_Dataset);
		// Each object still named "New Game Object" takes the name of its own trackable.
		int num = ImageTargetCount;
		GameObject[] array = (GameObject[])Object.FindObjectsOfType(typeof(GameObject));
		GameObject[] array2 = array;
		foreach (GameObject gameObject in array2)
		{
			if (gameObject.name == "New Game Object")
			{
				gameObject.name = gameObject.GetComponent<TrackableBehaviour>().TrackableName;
				gameObject.AddComponent<TurnOffBehaviour>();
				gameObject.AddComponent<DefaultTrackableEventHandler>();
				num--;
			}
		}
	}

	private void LoadModel()
	{
		// A target whose name contains "video_" gets its own VideoManager clone, named after the
		// target plus "(Clone)".
		for (int num = ImageTargetCount; num > 0; num--)
		{
			if (ModelName[num - 1].Contains("video_"))
			{
				print("video~~~~~~");
				GameObject gameObject = Object.Instantiate(VideoManager);
				gameObject.name = ModelName[num - 1] + "(Clone)";
			}
		}
		// initDone is static, so it stays true across scene reloads.
		initDone = true;
	}

	private void GetXML(string path)
	{
		int num = 0;
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.Load(path);
		// Expects a QCARConfig root. Only ImageTarget elements one level below its children are
		// counted, and names are kept in document order.
		XmlNodeList childNodes = xmlDocument.SelectSingleNode("QCARConfig").ChildNodes;
		foreach (XmlElement item in childNodes)
		{
			Debug.Log("NAME :" + item.Name);
			XmlNodeList childNodes2 = item.ChildNodes;
			foreach (XmlElement item2 in childNodes2)
			{
				if (item2.Name == "ImageTarget")
				{
					num++;
					Debug.Log("VALUE :" + item2.GetAttribute("name"));
					ModelName.Add(item2.GetAttribute("name"));
				}
			}
		}
		Debug.Log(num);
		ImageTargetCount = num;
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
