/*
 * Merges save data from the Android internal and external files directories into the current User.
 * It asks the running activity for both directories, then looks for savedUser.gd in each. If both
 * exist, their values are combined into the already loaded User.user; if only one exists, it
 * replaces User.user outright. Each of these paths sets checkedOldSaveData so later calls return
 * at once. The merge path also relies on Hero.hero being set up.
 */
using UnityEngine;

public class AndroidPath : MonoBehaviour
{
    public static AndroidPath androidPath;

    string _FilesDir;
    string _ExternalFilesDir;

    void Awake()
    {
        androidPath = this;
    }

    /// <summary>
    /// Must run after the regular save has been loaded, because the merge path adds to or
    /// overwrites fields of User.user. Main.Start calls it right after SaveLoad.Load.
    /// </summary>
    public void CheckOldSaveData()
    {
        if (User.user.checkedOldSaveData)
        {
            return;
        }

        if (Application.isEditor)
        {
            return;
        }

        // UnityPlayer.currentActivity supplies getFilesDir and getExternalFilesDir(null). Each
        // returned Java File is resolved to a canonical path string, and the using blocks release
        // the Java references.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject FilesDir = jo.Call<AndroidJavaObject>("getFilesDir")) 
                {
                    _FilesDir = FilesDir.Call<string>("getCanonicalPath"); 
                }
                using (AndroidJavaObject ExternalFilesDir = jo.Call<AndroidJavaObject>("getExternalFilesDir", null))
                {
                    _ExternalFilesDir = ExternalFilesDir.Call<string>("getCanonicalPath");
                }
            }
        }

        if (System.IO.File.Exists(_FilesDir + "/savedUser.gd") && System.IO.File.Exists(_ExternalFilesDir + "/savedUser.gd"))
        {
            User filesDirUser;
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                using (System.IO.FileStream file = System.IO.File.Open(_FilesDir + "/savedUser.gd", System.IO.FileMode.Open))
                {
                    filesDirUser = (User)bf.Deserialize(file);
                }
            }

            User externalFilesDirUser;
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                using (System.IO.FileStream file = System.IO.File.Open(_ExternalFilesDir + "/savedUser.gd", System.IO.FileMode.Open))
                {
                    externalFilesDirUser = (User)bf.Deserialize(file);
                }
            }

            // Coins and total meters add up, best score takes the larger value, and the selected
            // hero comes from the external copy. Example: 50 and 30 coins give 80, and best scores
            // 120 and 90 give 120.
            User.user.coin = filesDirUser.coin + externalFilesDirUser.coin;
            User.user.bestScore = Mathf.Max(filesDirUser.bestScore, externalFilesDirUser.bestScore);
            User.user.totalMeter = filesDirUser.totalMeter + externalFilesDirUser.totalMeter;
            User.user.hero = externalFilesDirUser.hero;

            // Ownership is sized to the current runner list, so indices past either saved array
            // count as not owned. Index 0 is always granted.
            bool[] heroes = new bool[Hero.hero.runnerPrefabs.Length];

            heroes[0] = true;
            for (int i = 1; i < heroes.Length; ++i)
            {
                bool filesDirHasHero = false, externalFilesDirHasHero = false;

                if (i < filesDirUser.heroes.Length)
                {
                    filesDirHasHero = filesDirUser.heroes[i];
                }
                if (i < externalFilesDirUser.heroes.Length)
                {
                    externalFilesDirHasHero = externalFilesDirUser.heroes[i];
                }

                // A hero owned in both saves is kept once and refunded 200 coins; a hero owned in
                // only one save is simply kept. Example: if both own hero 2, the 80 coins become
                // 280.
                if (filesDirHasHero && externalFilesDirHasHero)
                {
                    heroes[i] = true;
                    User.user.coin += 200;
                }
                else if (filesDirHasHero || externalFilesDirHasHero)
                {
                    heroes[i] = true;
                }
                else
                {
                    heroes[i] = false;
                }
            }

            User.user.heroes = heroes;
            User.user.checkedOldSaveData = true;
            return;
        }
        else if (System.IO.File.Exists(_FilesDir + "/savedUser.gd") && !System.IO.File.Exists(_ExternalFilesDir + "/savedUser.gd"))
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.FileStream file = System.IO.File.Open(_FilesDir + "/savedUser.gd", System.IO.FileMode.Open))
            {
                User.user = (User)bf.Deserialize(file);
            }

            User.user.CheckCompatibility();
            User.user.checkedOldSaveData = true;
            return;
        }
        else if (!System.IO.File.Exists(_FilesDir + "/savedUser.gd") && System.IO.File.Exists(_ExternalFilesDir + "/savedUser.gd"))
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (System.IO.FileStream file = System.IO.File.Open(_ExternalFilesDir + "/savedUser.gd", System.IO.FileMode.Open))
            {
                User.user = (User)bf.Deserialize(file);
            }

            User.user.CheckCompatibility();
            User.user.checkedOldSaveData = true;
            return;
        }
    }
}
