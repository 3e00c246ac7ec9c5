/*
 * Shows a rate dialog on request. Rate opens url, clears User.user.offerRate, saves and closes;
 * later only closes, so offerRate stays set. Both buttons are hooked in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMyApp : MonoBehaviour
{
    public static RateMyApp rateMyApp;

    public GameObject dialog;
    public Button rateButton, laterButton;
    public string url;

    void Awake()
    {
        rateMyApp = this;
        rateButton.onClick.AddListener(Rate);
        laterButton.onClick.AddListener(Close);
    }

    public void RateDialog()
    {
        dialog.SetActive(true);
    }

    void Rate()
    {
        Application.OpenURL(url);
        User.user.offerRate = false;
        SaveLoad.Save();
        Close();
    }

    void Close()
    {
        dialog.SetActive(false);
    }
}
