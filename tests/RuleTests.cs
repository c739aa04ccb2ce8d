/*
 * Checks the game's rules through the same Play and Player harness. Most tests seed a known board
 * and state through Classic or Play.State before loading a scene, then drag, advance frames and
 * read score, level, target and panels back. Board rows are written top row first, and drag points
 * are {row, column} counted from the bottom row. Boards are padded to eight columns, which is why
 * the grid asserts skip the upper rows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules the jobs rest on, each through the scenes as the example plays them.</summary>
public class RuleTests
{
    /// <summary>A classic game on a saved board (rows top first) at level 1, score and target as given.</summary>
    static void Classic(int score, int target, params string[] rows)
    {
        Play.Start();
        // State is set before Player.Load so the scene starts from this board and these numbers.
        Play.State.SaveBlocks = Play.Board(rows);
        Play.State.CurrScore = score;
        Play.State.BeginLevelScore = score;
        Play.State.CurrLevel = 1;
        Play.State.CurrTager = target;
        Player.Load(Scenes.Classic);
    }

    [Fact]
    public void ChainScoresTenATilePlusFiveFromTheThirdTimesTheCount()
    {
        Play.Start();
        Player.Load(Scenes.Classic);
        Player.Drag(Play.Chain(3));
        Frames.Run(1);
        // Three tiles give 45: ten each makes 30, plus five each (15) because the chain reached a
        // third tile.
        Assert.Equal("45", Play.Text("Score"));
    }

    [Fact]
    public void DragTakesOnlyTouchingTilesOfOneColourAndStepsBack()
    {
        Classic(0, 1000, "1001", "0110");
        // (0,1) and (1,0) are both 1s but touch only at a corner, so nothing is taken.
        Player.Drag(new[] { 0, 1 }, new[] { 1, 0 });
        // A 0 then a 1: different colours, so nothing is taken.
        Player.Drag(new[] { 0, 0 }, new[] { 0, 1 });
        // Stepping back onto (0,1) drops (0,2) and leaves a single tile, so nothing clears and the
        // score stays 0.
        Player.Drag(new[] { 0, 1 }, new[] { 0, 2 }, new[] { 0, 1 });
        Frames.Run(1);
        Assert.Equal("0", Play.Text("Score"));
        Assert.Equal(new[] { "1001....", "0110...." }, Play.Grid().Skip(8));
    }

    [Fact]
    public void EmptyColumnsCloseToTheLeft()
    {
        Classic(0, 1000, ".3.", "023", "013");
        Player.Drag(new[] { 0, 0 }, new[] { 1, 0 });
        Frames.Run(1);
        // Clearing the two 0s empties column 0, and the 3s and the 2 and 1 shift one column left.
        Assert.Equal(new[] { "3.", "23", "13" }.Select(r => r + "......"), Play.Grid().Skip(7));
    }

    [Fact]
    public void NoPairLeftEndsTheLevelWithTheBonusAndRaisesTheTarget()
    {
        Classic(0, 1000, "00.2");
        Player.Drag(new[] { 0, 0 }, new[] { 0, 1 });
        Frames.Run(0.5f);
        Assert.Equal("1 blocks remaining.", Play.Text("Remaining"));
        // One tile is left. The 20 for the pair plus the 1980 bonus make 2000, past the 1000
        // target. Level 2 then starts with a target of 3000 on a full board of 80 tiles.
        Assert.Equal("1980 Bonus!", Play.Text("Bonus"));
        Frames.Run(3);
        Assert.Equal("2000", Play.Text("Score"));
        Assert.Equal("2", Play.Text("Level"));
        Assert.Equal("3000", Play.Text("Target"));
        Assert.Equal(80, Play.Tiles());
    }

    [Fact]
    public void ContinueOfferComesOnceALevelAndFollowsTheAd()
    {
        Classic(300, 1000, "01010101", "10101010");
        Play.State.CanContinue = true;
        Frames.Run(3);
        Assert.True(Play.Shown("ContinuePanel"));
        Player.Click("MainUiScript", "ContinueYesOnClicked");
        // Continuing refills the dead board with 80 tiles and keeps the score of 300.
        Assert.Equal(80, Play.Tiles());
        Assert.Equal("300", Play.Text("Score"));

        Play.State.SaveBlocks = Play.Board("01010101", "10101010");
        Player.Load(Scenes.Classic);
        Frames.Run(3);
        // The same level with the same dead board goes straight to game over, because its continue
        // was used.
        Assert.False(Play.Shown("ContinuePanel"));
        Assert.True(Play.Shown("GameOverPanel"));

        Play.State.SaveBlocks = Play.Board("00");
        Player.Load(Scenes.Classic);
        Player.Drag(new[] { 0, 0 }, new[] { 0, 1 });
        Frames.Run(3);
        Assert.Equal("2", Play.Text("Level"));
        Play.State.SaveBlocks = Play.Board("01010101", "10101010");
        Player.Load(Scenes.Classic);
        Frames.Run(3);
        // After reaching level 2, a dead board offers the continue again.
        Assert.True(Play.Shown("ContinuePanel"));

        Classic(300, 1000, "01010101", "10101010");
        Play.State.CanContinue = true;
        Advertisement.ViewerResult = ShowResult.Skipped;
        Frames.Run(3);
        Player.Click("MainUiScript", "ContinueYesOnClicked");
        Assert.True(Play.Shown("GameOverPanel"));
        // With the ad reported as skipped, the continue is refused and the game ends on 300.
        Assert.Equal("300", Play.Text("GameOverScore"));
    }

    [Fact]
    public void StepModeSpendsAMoveOnAClearOnlyAndEndsWhenTheyRunOut()
    {
        Play.Start();
        Play.State.IsShowSpetHelp = true;
        Play.State.StapSaveBlocks = Play.Board("0011", "2233");
        // The seen-help flag is written to storage so the help panel stays off after the restart
        // below.
        StateStorage.SaveIsShowStepHelp();
        Play.State.CurrStap = 2;
        Play.State.StapCurrTager = 400;
        Player.Load(Scenes.StepMode);
        Assert.Equal("2", Play.Text("Steps"));
        Player.Drag(new[] { 0, 0 }, new[] { 0, 1 });
        Frames.Run(1);

        Play.Again();
        Player.Load(Scenes.StepMode);
        // The restart shows 1 move left, so the clear spent one of the two and the count was
        // saved.
        Assert.Equal("1", Play.Text("Steps"));
        Player.Drag(Play.Chain(2));
        Frames.Run(0.5f);
        // The last move clears the pair of 0s that fell to the bottom, leaving the 3s and 1s, four
        // tiles.
        Assert.Equal("4 blocks remaining.", Play.Text("Remaining"));
        Frames.Run(3);
        Assert.Equal("2", Play.Text("Level"));
        Assert.Equal("5", Play.Text("Steps"));
        Assert.Equal("1000", Play.Text("Target"));
    }

    [Fact]
    public void ChainOfEightAddsFiveSecondsAndPauseStopsTheClock()
    {
        Play.Start(seed: 11);
        Player.Load(Scenes.TimeMode);
        Frames.Run(2);
        int[][] chain = Play.Chain(8);
        Assert.NotNull(chain);
        Player.Drag(chain);
        // Two seconds in, the clock shows 59; the eight-tile chain adds five, making 64.
        Assert.Equal("64", Play.Text("Time"));

        Player.Click("TimeModeUiScript", "ShowPause");
        Frames.Run(3);
        // While paused, three seconds pass without the clock moving.
        Assert.Equal("64", Play.Text("Time"));
    }

    [Fact]
    public void PauseBlocksTouchesAndTheBackKeyResumesPausesOrGoesHome()
    {
        Play.Start();
        Player.Load(Scenes.Classic);
        Player.Key(KeyCode.Escape);
        Assert.True(Play.Shown("PausePanel"));
        string[] board = Play.Grid();
        Player.Drag(Play.Chain(2));
        Frames.Run(1);
        // While paused, the drag leaves the board unchanged.
        Assert.Equal(board, Play.Grid());

        Player.Key(KeyCode.Escape);
        Frames.Run(0.5f);
        // A second Escape resumes the game within half a second, and drags take effect again.
        Assert.False(Play.Shown("PausePanel"));
        Player.Drag(Play.Chain(2));
        Frames.Run(1);
        Assert.NotEqual(board, Play.Grid());

        Classic(0, 1000, "01010101", "10101010");
        Frames.Run(3);
        Assert.True(Play.Shown("GameOverPanel"));
        Player.Key(KeyCode.Escape);
        Frames.Step();
        // Escape on the game-over panel returns to Home after one frame.
        Assert.Equal(Scenes.Home, Frames.SceneIndex);
    }

    [Fact]
    public void UnpaidPurchaseAfterAGameHidesTheLoadingPanelAndKeepsTheAds()
    {
        Play.Start();
        Player.Load(Scenes.Classic);
        Player.Click("MainUiScript", "HomeGameClicked");
        Frames.Run(1);
        Assert.Equal(Scenes.Home, Frames.SceneIndex);
        Player.Click("IapGameManager", "BuyAd");
        // The store declines the purchase and logs it as not paid.
        Assert.Contains("not paid", Play.Log);
        Assert.False(Play.Shown("LoadingPanel"));
        Assert.False(Play.Shown("NoAdsAlert"));
        Play.Again();
        Player.Load(Scenes.Classic);
        // The ads still show after a restart, so nothing was saved as paid.
        Assert.Contains("Ad: banner shown", Play.Log);
    }
}
