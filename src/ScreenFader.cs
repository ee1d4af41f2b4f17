/*
 * Lerps the image toward clear each frame, which eases off and never reaches zero. At alpha 0.05
 * or below it hides the image and loads MainMenu. At 60 fps and fadeSpeed 1.5, that takes about
 * 118 frames.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class ScreenFader : MonoBehaviour {
	public Image screenFader;
	bool isFading;
	public float fadeSpeed = 1.5f;

	// Use this for initialization
	void Start () {
		isFading = true;
		
	}
	
	// Update is called once per frame
	void Update () {
		SceneFade ();
	}

	void FadeToClear () {
		screenFader.color = Color.Lerp (screenFader.color, Color.clear, fadeSpeed * Time.deltaTime);
	}
	void SceneFade () {
		if (isFading) {
			FadeToClear ();
			if (screenFader.color.a <= 0.05f) {
				isFading = false;
				screenFader.gameObject.SetActive (false);
				SceneManager.LoadScene("MainMenu");
			}
		}
	}
}
