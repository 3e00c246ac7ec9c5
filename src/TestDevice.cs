/*
 * On Awake, publishes this instance statically and, outside the editor, flags a test device when
 * the Wi-Fi MAC address read through Android's WifiManager matches a configured entry.
 */
using UnityEngine;

public class TestDevice : MonoBehaviour {
    public static TestDevice testDevice;
    public string[] testMacAdresses;
    public bool isTestDevice; 
    AndroidJavaObject mWiFiManager = null;

    void Awake () {
        testDevice = this;
        CheckDevice ();
    }

    void CheckDevice () {
        // In the editor the Android calls are skipped, so isTestDevice keeps its inspector value.
        if (Application.isEditor) {
            return;
        }
        string adress = GetMacAddress();
        for (int i = 0; i < testMacAdresses.Length; i++) {
            if (adress == testMacAdresses[i]) {
                isTestDevice = true;
                Debug.Log ("This is test device.");
                Debug.Log (adress);
                break;
            }
        }
    }

    string GetMacAddress() {
        // The WifiManager is fetched once from the current activity, then cached.
        if(mWiFiManager == null) {
            using (var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity")) {
                mWiFiManager = activity.Call<AndroidJavaObject>("getSystemService", "wifi");
            }
        }
        return mWiFiManager.Call<AndroidJavaObject>("getConnectionInfo").Call<string>("getMacAddress");
    }
}
