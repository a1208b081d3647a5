/*
 * Holds the UI references for one promotional banner entry; its click handler opens GameURL
 * through Application.OpenURL.
 */
using UnityEngine;
using AdWhirl.Scripts.MiniJSON;
using UnityEngine.UI;

public class BannerItem : MonoBehaviour {
    public string GameURL;
    public Text NameField;
    public RawImage Face;
    public RawImage Icon;

    public Text MessageText;
    public Image InstallButtonImage;
    public Text InstallButtonText;
    [HideInInspector]
    public string bundleID;

    public void OnClicked()
    {
        Application.OpenURL(GameURL);
    }
}
