using System.Collections.Generic;

/// <summary>
/// The state shared by every scene. The saved values are read back from PlayerPrefs when the
/// instance is first created; each scene writes them back through StateStorage.
/// </summary>
public class MainViewModel
{
    private MainViewModel()
    {

    }

    //單例
    private static volatile MainViewModel _instance = null;
    private static readonly object lockHelper = new object();
    //單例工廠
    public static MainViewModel CreateInstance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    // The state is loaded before the instance is published, so no caller sees it
                    // half filled.
                    MainViewModel mvm = new MainViewModel();
                    StateStorage.LoadAll(mvm);
                    _instance = mvm;
                }
            }
        }
        return _instance;
    }

    // Not saved: the pause flag and the Vectrosity end-cap flag live only while the game runs.
    public bool IsPause;
    public bool IsSetEndCap;

    public bool IsShowSpetHelp;
    public bool NoAD;
    public bool CanContinue;

    // Classic mode. A null block list means there is no saved game. StateStorage.LoadAll gives
    // the starting values, level 1 included.
    public List<SaveBlockMode> SaveBlocks;
    public int CurrLevel;
    public int CurrScore;
    public int BeginLevelScore;
    public int CurrTager;
    public int BestScore;

    // Step mode.
    public List<SaveBlockMode> StapSaveBlocks;
    public int StapCurrLevel;
    public int StapCurrScore;
    public int StapCurrTager;
    public int CurrStap;
    public int StapBestScore;

    // Time mode.
    public int TimeScore;
    public int TimeModeBestScore;
}
