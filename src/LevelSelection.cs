/*
 * Enables the buttons of unlocked levels and loads gameplay for a chosen level. The level is saved
 * as the 1-based "Level" that GameManager and HoodScript read.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

	public Button[] levelButton;
    public  GameObject loading;                   

    public  int   pageNo;
	public AudioClip click;
	private AudioSource source;
	private Camera mainCamera;
	private int unlockLevelNum;
	public int levelNum = 1;
	public GameObject leftbtn;
	public GameObject rightbtn;
    public  GameObject[] mapPages;      



	void Start () {

		mainCamera = Camera.main;
		source = mainCamera.GetComponent<AudioSource> ();
		// An unset UnlockedLevel reads as 0, so level 1 is always open.
		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		
		} else {
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		}
		levelNum = 1;
		unlockLevels (unlockLevelNum);
	}



	void unlockLevels (int num)
	{
		// UnlockedLevel 5 enables buttons 0 to 4, never past the array.
		for (int i = 0; i < num && i < levelButton.Length; i++) {
			levelButton [i].gameObject.GetComponent<Button> ().interactable = true;
		}
		
	}
    public void LoadLevel (int number)
    {
		ClickFun ();
		// "Level" is saved even when the level is locked; only the scene load is guarded.
		PlayerPrefs.SetInt ("Level", number);
		if (unlockLevelNum >= number) {
			loading.SetActive(true);
            SceneManager.LoadScene("GamePlay");
		}
	}
	#region Back_Button
	public void BackButton()
	{
		ClickFun ();
        loading.SetActive(true);
        SceneManager.LoadScene("Vehicle Selection");
		
	}
	#endregion
	void ClickFun()
	{
		source.PlayOneShot (click, 1F);
	}
}
