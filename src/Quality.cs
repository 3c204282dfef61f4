/*
 * Applies a graphics quality level from 0 (low) to 2 (high), stored in the PlayerPrefs key
 * "Settings", and shows the matching tick; the dialog stays hidden after its close button is
 * pressed.
 */
using UnityEngine;

public class Quality : MonoBehaviour {

    public GameObject qualityDlg;
	public GameObject lowTick,mediumTick,highTick;

    // Use this for initialization
    void Awake()
    {
        // After crosCLK has stored QSetting as 1, the dialog starts hidden on every later load.
        if (PlayerPrefs.GetInt("QSetting") == 1)
        {
            qualityDlg.SetActive(false);
        }
    }
    void Start()
    {
        // An unset key reads as 0, so the first run gets low quality.
        if (PlayerPrefs.GetInt("Settings") == 0)
        {
            lowTick.SetActive(true);
            mediumTick.SetActive(false);
            highTick.SetActive(false);
            QualitySettings.SetQualityLevel(0);
        }
        if (PlayerPrefs.GetInt("Settings") == 1)
        {
            lowTick.SetActive(false);
            mediumTick.SetActive(true);
            highTick.SetActive(false);
            QualitySettings.SetQualityLevel(1);
        }
        if (PlayerPrefs.GetInt("Settings") == 2)
        {
            lowTick.SetActive(false);
            mediumTick.SetActive(false);
            highTick.SetActive(true);
            QualitySettings.SetQualityLevel(2);
        }
    }

    /// <summary>
    /// Only shows the dialog; QSetting keeps its stored value, so the next load still hides it.
    /// </summary>
    public void qualitybtnClick()
    {
        qualityDlg.SetActive(true);
    }
    /// <summary>
    /// Each of the three handlers shows one tick, applies the level at once and stores it for the
    /// next Start.
    /// </summary>
    public void lowClick()
    {
        lowTick.SetActive(true);
        mediumTick.SetActive(false);
		highTick.SetActive(false);
        QualitySettings.SetQualityLevel(0);
        PlayerPrefs.SetInt("Settings", 0);
    }
    public void mediumClick()
    {
        lowTick.SetActive(false);
        mediumTick.SetActive(true);
		highTick.SetActive(false);
        QualitySettings.SetQualityLevel(1);
        PlayerPrefs.SetInt("Settings", 1);
    }
    public void highClick()
    {
        lowTick.SetActive(false);
        mediumTick.SetActive(false);
		highTick.SetActive(true);
        QualitySettings.SetQualityLevel(2);
        PlayerPrefs.SetInt("Settings", 2);
    }
    public void crosCLK()
    {
        qualityDlg.SetActive(false);
        PlayerPrefs.SetInt("QSetting", 1);
    }
}
