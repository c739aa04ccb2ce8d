using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the MainViewModel values in PlayerPrefs. Each Save method writes one value and saves at
/// once; LoadAll reads them all back. bools are stored as 0/1 and a block list as one string
/// "type,row,col;type,row,col", where an empty string means no list (null).
/// </summary>
public static class StateStorage
{
    /// <summary>
    /// Fills the given model rather than calling MainViewModel.CreateInstance, which is still
    /// building it. Absent keys give plain defaults: 0, false, no list, and level 1.
    /// </summary>
    public static void LoadAll(MainViewModel mvm)
    {
        mvm.IsShowSpetHelp = PlayerPrefs.GetInt("IsShowSpetHelp", 0) == 1;
        mvm.NoAD = PlayerPrefs.GetInt("NoAD", 0) == 1;
        mvm.CanContinue = PlayerPrefs.GetInt("CanContinue", 0) == 1;

        mvm.SaveBlocks = StringToBlocks(PlayerPrefs.GetString("SaveBlocks", ""));
        mvm.CurrLevel = PlayerPrefs.GetInt("CurrLevel", 1);
        mvm.CurrScore = PlayerPrefs.GetInt("CurrScore", 0);
        mvm.BeginLevelScore = PlayerPrefs.GetInt("BeginLevelScore", 0);
        mvm.CurrTager = PlayerPrefs.GetInt("CurrTager", 0);
        mvm.BestScore = PlayerPrefs.GetInt("BestScore", 0);

        mvm.StapSaveBlocks = StringToBlocks(PlayerPrefs.GetString("StapSaveBlocks", ""));
        mvm.StapCurrLevel = PlayerPrefs.GetInt("StapCurrLevel", 1);
        mvm.StapCurrScore = PlayerPrefs.GetInt("StapCurrScore", 0);
        mvm.StapCurrTager = PlayerPrefs.GetInt("StapCurrTager", 0);
        mvm.CurrStap = PlayerPrefs.GetInt("CurrStap", 0);
        mvm.StapBestScore = PlayerPrefs.GetInt("StapBestScore", 0);

        mvm.TimeModeBestScore = PlayerPrefs.GetInt("TimeModeBestScore", 0);
    }

    public static void SaveIsShowStepHelp()
    {
        SaveBool("IsShowSpetHelp", MainViewModel.CreateInstance().IsShowSpetHelp);
    }

    public static void SaveNoAD()
    {
        SaveBool("NoAD", MainViewModel.CreateInstance().NoAD);
    }

    public static void SaveCanContinue()
    {
        SaveBool("CanContinue", MainViewModel.CreateInstance().CanContinue);
    }

    public static void SaveBlocks()
    {
        SaveString("SaveBlocks", BlocksToString(MainViewModel.CreateInstance().SaveBlocks));
    }

    public static void SaveLevel()
    {
        SaveInt("CurrLevel", MainViewModel.CreateInstance().CurrLevel);
    }

    public static void SaveCurrScore()
    {
        SaveInt("CurrScore", MainViewModel.CreateInstance().CurrScore);
    }

    public static void SaveBeginCurrlevelScore()
    {
        SaveInt("BeginLevelScore", MainViewModel.CreateInstance().BeginLevelScore);
    }

    public static void SaveCurrTager()
    {
        SaveInt("CurrTager", MainViewModel.CreateInstance().CurrTager);
    }

    public static void SaveBest()
    {
        SaveInt("BestScore", MainViewModel.CreateInstance().BestScore);
    }

    public static void SaveStapBlocks()
    {
        SaveString("StapSaveBlocks", BlocksToString(MainViewModel.CreateInstance().StapSaveBlocks));
    }

    public static void SaveStapLevel()
    {
        SaveInt("StapCurrLevel", MainViewModel.CreateInstance().StapCurrLevel);
    }

    public static void SaveStapCurrScore()
    {
        SaveInt("StapCurrScore", MainViewModel.CreateInstance().StapCurrScore);
    }

    public static void SaveStapCurrTager()
    {
        SaveInt("StapCurrTager", MainViewModel.CreateInstance().StapCurrTager);
    }

    public static void SaveStap()
    {
        SaveInt("CurrStap", MainViewModel.CreateInstance().CurrStap);
    }

    public static void SaveStapBest()
    {
        SaveInt("StapBestScore", MainViewModel.CreateInstance().StapBestScore);
    }

    public static void SaveTimeBest()
    {
        SaveInt("TimeModeBestScore", MainViewModel.CreateInstance().TimeModeBestScore);
    }

    static void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    static void SaveBool(string key, bool value)
    {
        SaveInt(key, value ? 1 : 0);
    }

    static void SaveString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A null list gives "", so it reads back as null. An empty list also gives "" and reads back
    /// as null; the games treat both as no saved board.
    /// </summary>
    static string BlocksToString(List<SaveBlockMode> blocks)
    {
        if (blocks == null)
        {
            return "";
        }
        List<string> items = new List<string>();
        foreach (var item in blocks)
        {
            items.Add(item.BlockType + "," + item.SpriteRow + "," + item.SpriteCloum);
        }
        return string.Join(";", items.ToArray());
    }

    static List<SaveBlockMode> StringToBlocks(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        List<SaveBlockMode> blocks = new List<SaveBlockMode>();
        foreach (var item in text.Split(';'))
        {
            string[] values = item.Split(',');
            blocks.Add(new SaveBlockMode
            {
                BlockType = int.Parse(values[0]),
                SpriteRow = int.Parse(values[1]),
                SpriteCloum = int.Parse(values[2])
            });
        }
        return blocks;
    }
}
