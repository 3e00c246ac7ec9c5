// Stand-in for Unity's Social API over the sign-in and leaderboard service: it signs in a local player and prints
// each report.
namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser = new LocalUser();

        public static void ReportScore(long score, string board, System.Action<bool> callback)
        {
            Debug.Log("Leaderboard " + board + ": " + score);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
        {
            Debug.Log("Achievement " + achievementID + ": " + progress + " %");
            callback(true);
        }
    }

    public class LocalUser
    {
        public bool authenticated;

        public void Authenticate(System.Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }
    }
}
