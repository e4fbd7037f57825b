using UnityEngine;

/// <summary>
/// Game state for every scene: flags for this run, saved values in PlayerPrefs, and the pet and level
/// tables. Pets are 5 houses by 4 slots.
/// </summary>
public static class GamePrefsKey {

    //本次运行有效，不保存
    public static bool IsTaskModel;
    public static bool IsTaskModelCanAddExp;
    public static bool IsFirstLoad;
    //选中的房子(0-4)和房子里的宠物(0-3)
    public static int CurrentSelectPlayerTag;
    public static int CurrentSelectPlayerSmallTag;

    //任务奖励的经验
    public static float TaskModelAddExp = 50;
    /// <summary>
    /// Experience to pass each level, by level; the last entry is the last level. Entry 0 is unused.
    /// </summary>
    public static float[] Level_Exp = { 0, 100, 150, 200, 260, 330, 410, 500, 600, 710, 830 };
    /// <summary>
    /// Coins paid on reaching each level, by level.
    /// </summary>
    public static int[] Level_Reward = { 0, 0, 100, 150, 200, 250, 300, 350, 400, 450, 500 };

    static string[] PetBigName = { "Dog House", "Cat House", "Rabbit House", "Bear House", "Fox House" };
    static string[,] PetName = { { "Puppy", "Beagle", "Poodle", "Husky" }, { "Kitty", "Tabby", "Siamese", "Persian" },
        { "Bunny", "Lop", "Angora", "Rex" }, { "Cub", "Koala", "Panda", "Grizzly" }, { "Kit", "Fennec", "Arctic", "Redfox" } };
    // Every level from 1 to 10 unlocks two pets.
    static int[,] PetUnLockLevel = { { 1, 1, 2, 2 }, { 3, 3, 4, 4 }, { 5, 5, 6, 6 }, { 7, 7, 8, 8 }, { 9, 9, 10, 10 } };
    static int[,] PetPrice = { { 100, 120, 150, 180 }, { 220, 250, 300, 340 }, { 400, 450, 520, 580 },
        { 650, 720, 800, 880 }, { 960, 1050, 1150, 1250 } };

    public static string GetPetName(int house, int slot) { return PetName[house, slot]; }
    public static string GetPetBigName(int house) { return PetBigName[house]; }
    public static int GetPetUnLockLevel(int house, int slot) { return PetUnLockLevel[house, slot]; }
    public static int GetPetPrice(int house, int slot) { return PetPrice[house, slot]; }

    //金币
    public static int GetGameCoins()
    {
        return PlayerPrefs.GetInt("GameCoins", 500);
    }
    public static void AddGameCoins(int add)
    {
        PlayerPrefs.SetInt("GameCoins", GetGameCoins() + add);
        if (UIControl.instance)
        {
            UIControl.instance.ChangeCurrentCoin();
        }
        if (UIPlayerMove.instance)
        {
            UIPlayerMove.instance.ChangeCoinNum();
        }
    }

    public static int GetGameCurrentLevelData()
    {
        return PlayerPrefs.GetInt("GameCurrentLevel", 1);
    }
    public static float GetGameCurrentExpData()
    {
        return PlayerPrefs.GetFloat("GameCurrentExp", 0);
    }

    /// <summary>
    /// Adds experience. Each time this level's Level_Exp is reached and a next level exists, the rest
    /// carries over, the level goes up, its Level_Reward is paid and the level-up panel opens.
    /// </summary>
    public static void ChangeCurrentExp(float add)
    {
        float exp = GetGameCurrentExpData() + add;
        int level = GetGameCurrentLevelData();
        while (exp >= Level_Exp[level] && level + 1 < Level_Exp.Length)
        {
            exp -= Level_Exp[level];
            level++;
            PlayerPrefs.SetInt("GameCurrentLevel", level);
            AddGameCoins(Level_Reward[level]);
            if (UIUpgrade.instance)
            {
                UIUpgrade.instance.ShowUIUpgrade();
            }
        }
        PlayerPrefs.SetFloat("GameCurrentExp", exp);
        if (UIControl.instance)
        {
            UIControl.instance.ChangeGameInfo();
        }
    }

    public static string GetTownName()
    {
        return PlayerPrefs.GetString("TownName", "Sunny Town");
    }

    //宠物是否已购买
    public static bool getPlayerIsBuy(int house, int slot)
    {
        return PlayerPrefs.GetInt("PlayerIsBuy" + house + "_" + slot, 0) == 1;
    }
    public static void SavePlayerIsBuy(int house, int slot, bool is_buy)
    {
        PlayerPrefs.SetInt("PlayerIsBuy" + house + "_" + slot, is_buy ? 1 : 0);
    }

    //声音和音乐，默认打开
    public static bool GetIsSound()
    {
        return PlayerPrefs.GetInt("IsSound", 1) == 1;
    }
    public static void SaveIsSound(bool is_open)
    {
        PlayerPrefs.SetInt("IsSound", is_open ? 1 : 0);
    }
    public static bool GetIsMusic()
    {
        return PlayerPrefs.GetInt("IsMusic", 1) == 1;
    }
    public static void SaveIsMusic(bool is_open)
    {
        PlayerPrefs.SetInt("IsMusic", is_open ? 1 : 0);
    }
}
