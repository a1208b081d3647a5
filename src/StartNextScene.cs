using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class StartNextScene : MonoBehaviour {

	/// <summary>
	/// Build index of the scene loaded after the delay. It must be included in the build settings.
	/// </summary>
	public int mNextScene = 1;

	// Seconds to delay the start of this scene.
	public float mPlaySceneInSeconds = 6;

	void Start () {
		// Start playing the first scene.
		StartCoroutine(PlayScene());
	}

	// Wait for n seconds and then start the next scene.
	IEnumerator PlayScene() {
		// Wait for this scene to play.
		yield return new WaitForSeconds(mPlaySceneInSeconds);

		// Play the next scene.
		SceneManager.LoadScene(mNextScene);
	}
}
