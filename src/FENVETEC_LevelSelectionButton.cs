/*
 * Gives a level button its number, shown on a text label, and keeps a lock image in step with the
 * highest unlocked level stored in PlayerPrefs. Pressing the button starts that level only if it
 * is unlocked.
 */
using UnityEngine;
using System.Text.RegularExpressions;

using UnityEngine.UI;

public class FENVETEC_LevelSelectionButton : MonoBehaviour {

    public GameObject Lock;
    public Text Leveltext;

    private int Num;

	// Use this for initialization
	void Awake () {

        // GetInt returns 0 for a missing key, so the first run unlocks level 1.
        if (PlayerPrefs.GetInt("UnlockLevels") == 0)
            PlayerPrefs.SetInt("UnlockLevels", 1);

        //Reading the num from the Name of the button
        string[] NameArray = Regex.Split(gameObject.name, "\\D+");
        // A failed TryParse sets Num to 0, so the last piece decides: "Level12" splits into "" and
        // "12", giving 12.
        foreach (string Value in NameArray)
        {
            if (int.TryParse(Value, out Num))
            {
            }
        }

        // Pads single digits, so 7 shows as "07".
        if(Num < 10)
        {
            Leveltext.text = "0"+ Num.ToString();
        }
        else
        {
            Leveltext.text = Num.ToString();
        }

    }

    void OnEnable()
    {
        if (Num <= PlayerPrefs.GetInt("UnlockLevels"))
        {
            Lock.SetActive(false);
        }
        else
        {
            Lock.SetActive(true);
        }
    }


    public void LevelButtonPressed()
    {

        if (Num <= PlayerPrefs.GetInt("UnlockLevels"))
        {

            // Stores the level before hiding the selection panel and calling
            // GameManager.instance.StartLevel.
            PlayerPrefs.SetInt("CurrentLevel", Num);
            GameManager.instance.LevelSelection.SetActive(false);
            GameManager.instance.StartLevel();
        } 

    }



    
}
