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
            User file = new User();
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                using (System.IO.FileStream file2 = System.IO.File.Open(_FilesDir + "/savedUser.gd", System.IO.FileMode.Open))
                {
                    file = (User)bf.Deserialize(file2);
                }
            }

            User extfile = new User();
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                using (System.IO.FileStream file2 = System.IO.File.Open(_ExternalFilesDir + "/savedUser.gd", System.IO.FileMode.Open))
                {
                    extfile = (User)bf.Deserialize(file2);
                }
            }

            User.user.coin = file.coin + extfile.coin;
            User.user.bestScore = Mathf.Max(file.bestScore, extfile.bestScore);
            User.user.totalMeter = file.totalMeter + extfile.totalMeter;
            User.user.hero = extfile.hero;

            bool[] heroes = new bool[Hero.hero.runnerPrefabs.Length];

            heroes[0] = true;
            for (int i = 1; i < heroes.Length; ++i)
            {
                bool flag1 = false, flag2 = false;

                if (i < file.heroes.Length)
                {
                    flag1 = file.heroes[i];
                }
                if (i < extfile.heroes.Length)
                {
                    flag2 = extfile.heroes[i];
                }

                if (flag1 == true && flag2 == true)
                {
                    heroes[i] = true;
                    User.user.coin += 200;
                }
                else if (flag1 == true || flag2 == true)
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
