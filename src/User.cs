/// <summary>
/// The save record, shared as User.user. CheckCompatibility sizes heroes to the runner count and
/// keeps the stored entries: {true} with three runners becomes {true,false,false}.
/// </summary>
[System.Serializable]
public class User
{
    public static User user;

    public int coin;
    public int bestScore;
    public int totalMeter;
    public int hero;
    public bool[] heroes = new bool[] { true };
    public bool checkedOldSaveData;
    public bool offerRate = true;

    public void CheckCompatibility()
    {
        System.Array.Resize(ref heroes, Hero.hero.runnerPrefabs.Length);
        heroes[0] = true;
    }
}
