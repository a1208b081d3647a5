/*
 * Waits three seconds, fades the screen in through the scene's ScreenFader, then loads build index
 * 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MoveToGameScene : MonoBehaviour 
{

	void Start () 
	{
		StartCoroutine(go());
	}

	IEnumerator go () {

		yield return new WaitForSeconds(3f);

		ScreenFader Sf = GameObject.FindObjectOfType<ScreenFader>();

		Sf.StartFadeIn();

		// Polls once per frame until the fade reports completion.
		while(!Sf.FadingInDone)
		{
			yield return null;
		}
		SceneManager.LoadScene(1);
	}
}
