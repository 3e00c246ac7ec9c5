/*
 * Startup sequence. Awake signs in to the social service. Start loads and upgrades the User save,
 * merges old Android saves, then sets up language, hero and UI, with the hero built from the
 * loaded User.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    public static Main main;

    void Awake()
    {
        main = this;
        SocialUtility.Auth();
    }

    void Start()
    {
        User.user = new User();
        SaveLoad.Load();
        User.user.CheckCompatibility();
        AndroidPath.androidPath.CheckOldSaveData();

        Resolution();
        Application.targetFrameRate = 60;

        Language.language.Init();
        Hero.hero.Init();
        UI.ui.Init();
    }

    void Resolution()
    {
        // Caps the screen height at 1024 while keeping the aspect ratio: 1440x2560 becomes
        // 576x1024.
        float ratio = 1024f / Screen.height;
        if (ratio > 1f)
        {
            ratio = 1f;
        }

        int width = (int)(Screen.width * ratio);
        int height = (int)(Screen.height * ratio);

        Screen.SetResolution(width, height, true);
    }
}
