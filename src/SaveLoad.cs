/*
 * Keeps User.user in savedUser.gd under persistentDataPath with BinaryFormatter. Save creates or
 * overwrites the file. Load replaces User.user only when the file exists, and otherwise leaves it
 * unchanged.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class SaveLoad
{
    public static void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/savedUser.gd");
        bf.Serialize(file, User.user);
        file.Close();
    }

    public static void Load()
    {
        if (File.Exists(Application.persistentDataPath + "/savedUser.gd"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream file = File.Open(Application.persistentDataPath + "/savedUser.gd", FileMode.Open))
            {
                User.user = (User)bf.Deserialize(file);
            }
        }
    }
}
