// Stand-in for the Android phone behind Unity's AndroidJavaClass and AndroidJavaObject: it answers, by their Java
// names, the calls these scripts make. External files folder: Application.persistentDataPath; internal files folder:
// the same path with "-internal" added; the Wi-Fi address: this machine's first network card's.
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        string path;

        public AndroidJavaObject(string path)
        {
            this.path = path;
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "getFilesDir":
                    return (T)(object)new AndroidJavaObject(Application.persistentDataPath + "-internal");
                case "getExternalFilesDir":
                    return (T)(object)new AndroidJavaObject(Application.persistentDataPath);
                case "getCanonicalPath":
                    return (T)(object)System.IO.Path.GetFullPath(path);
                case "getMacAddress":
                    NetworkInterface card = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                    return (T)(object)(card == null ? "" : string.Join(":", card.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("x2"))));
                default:
                    return (T)(object)new AndroidJavaObject(methodName);
            }
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
