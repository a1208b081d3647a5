/*
 * Per-level settings that GameManager.StartLevel reads when the level begins.
 */
using UnityEngine;

public class LevelStats : MonoBehaviour {

	public float levelTime;
	public Transform playerPos;

	public string levelInstruction;
	public GameObject initialAnimation;

	public GameObject[] levelObjectives;
}
