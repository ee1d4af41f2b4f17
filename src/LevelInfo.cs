/*
 * Holds one level's settings for GameManager. Start marks the level Completed when its key,
 * written by GameManager on completion, holds 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelInfo : MonoBehaviour {

	public Text levelCompletedText;
	public int levelNo;
	public string[] levelObjective;
	public LevelType levelType;
	public int count;
	public GameObject EndingPoint;
	public GameObject camrera;
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("Level" + levelNo) == 1) {
			levelCompletedText.text = "Completed";
		}
	}
	

}
