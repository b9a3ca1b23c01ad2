/*
 * Plays one of five audio clips when its button is tapped, all through a single AudioSource on
 * this object. Start finds the buttons by fixed hierarchy paths and binds each to a clip name.
 * PlayAudion joins that name to the Resources folder path and loads the clip on every tap.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuangzhouEnglish : MonoBehaviour {


    /// <summary>
    /// 音频
    /// </summary>
    private AudioSource audioSource;

    /// <summary>
    /// 播放的音频片段
    /// </summary>
    private AudioClip audioClip;


    /// <summary>
    /// 按钮
    /// </summary>
    private Button btnAudion01;
    private Button btnAudion02;
    private Button btnAudion03;
    private Button btnAudion04;
    private Button btnAudion05;

    /// <summary>
    /// 路径
    /// </summary>
    private string path = "Audion/GuangzhouEnglish/";


	void Start () {
        audioSource = this.gameObject.GetComponent<AudioSource>();
        // An AudioSource already on the object is reused; one is added only when none is attached.
        if (audioSource == null)
        {
            audioSource = this.gameObject.AddComponent<AudioSource>();
        }

        btnAudion01 = transform.Find("PanelMain/Panel/ScrollRect/Content/Buttons/BtnAudion01").GetComponent<Button>();
        btnAudion02 = transform.Find("PanelMain/Panel/ScrollRect/Content/Buttons/BtnAudion02").GetComponent<Button>();
        btnAudion03 = transform.Find("PanelMain/Panel/ScrollRect/Content/Buttons/BtnAudion03").GetComponent<Button>();
        btnAudion04 = transform.Find("PanelMain/Panel/ScrollRect/Content/Buttons/BtnAudion04").GetComponent<Button>();
        btnAudion05 = transform.Find("PanelMain/Panel/ScrollRect/Content/Buttons/BtnAudion05").GetComponent<Button>();

        // Each button passes its own clip name, e.g. the third one loads
        // "Audion/GuangzhouEnglish/GuangzhouEnglish3".
        btnAudion01.onClick.AddListener(()=> 
        {
            PlayAudion("GuangzhouEnglish1");
        });
        btnAudion02.onClick.AddListener(() =>
        {
            PlayAudion("GuangzhouEnglish2");
        });
        btnAudion03.onClick.AddListener(() =>
        {
            PlayAudion("GuangzhouEnglish3");
        });
        btnAudion04.onClick.AddListener(() =>
        {
            PlayAudion("GuangzhouEnglish4");
        });
        btnAudion05.onClick.AddListener(() =>
        {
            PlayAudion("GuangzhouEnglish5");
        });
    }

    /// <summary>
    /// Setting a new clip and calling Play replaces whatever was playing, so a tap restarts from
    /// the beginning of the chosen clip. If Resources.Load finds nothing, the clip is null and
    /// nothing is heard.
    /// </summary>
    private void PlayAudion(string audionName) 
    {
        audioClip = (AudioClip)Resources.Load(path + audionName, typeof(AudioClip));
        audioSource.clip = audioClip;
        audioSource.Play();
    }
}
