/*
 * Drives the game through the Play and Player harness, one scenario per test. Each test calls
 * Play.Start for a fresh data folder and a fixed seed, loads a scene with Player.Load, and feeds
 * drags, clicks and keys. It then advances time with Frames.Run and reads the board, texts, shown
 * objects and console log back through Play. Play.Again restarts on the same folder with the
 * static fields cleared, which is how tests check what the game saved. The tests share static
 * state, so Play's assembly attribute runs them one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One short test for each job of the game, played as the example plays it.</summary>
public class JobTests
{
    [Fact]
    public void TutorialLeadsThroughThreeBoardsToTheClassicGame()
    {
        Play.Start();
        Player.Load(Scenes.Tutorial);
        Frames.Run(1);
        // The tutorial opens on a board of a single row.
        Assert.Single(Play.Grid());
        Assert.True(Play.Shown("Hand"));
        // Points are {row, column} with row 0 at the bottom, the same order Play.Chain returns.
        // Clearing this pair brings up the second board, which has three rows.
        Player.Drag(new[] { 0, 0 }, new[] { 0, 1 });
        Frames.Run(1);

        Assert.Equal(new[] { "01", "01", "01" }, Play.Grid());
        Assert.True(Play.Shown("SecondMessage"));
        for (int i = 0; i < 2; i++)
        {
            // Column 0 of the second board holds three tiles of colour 0 stacked from the bottom,
            // and this vertical drag takes them together.
            Player.Drag(new[] { 0, 0 }, new[] { 1, 0 }, new[] { 2, 0 });
            Frames.Run(1);
        }

        Assert.Equal(new[] { "23.", "223" }, Play.Grid());
        // Takes three 2s in an L: (1,0) is the '2' of the top row "23.", then (0,0) and (0,1) are
        // the 2s of "223". The '3' above column 1 falls, and the emptied column 0 closes left.
        // That leaves "33." on the bottom row.
        Player.Drag(new[] { 1, 0 }, new[] { 0, 0 }, new[] { 0, 1 });
        Frames.Run(1);
        Assert.Equal(new[] { "...", "33." }, Play.Grid());
        Player.Drag(new[] { 0, 0 }, new[] { 0, 1 });
        Frames.Run(1);
        Assert.True(Play.Shown("LastMessage"));
        // LastMessage stays for a while, and after 1.5 seconds the tutorial has moved on to the
        // Classic scene.
        Frames.Run(1.5f);
        Assert.Equal(Scenes.Classic, Frames.SceneIndex);
    }

    [Fact]
    public void TutorialRebuildsAStuckBoard()
    {
        Play.Start();
        Player.Load(Scenes.Tutorial);
        Player.Drag(new[] { 0, 0 }, new[] { 0, 1 });
        Frames.Run(1);
        Player.Drag(new[] { 0, 0 }, new[] { 1, 0 }, new[] { 2, 0 });
        Frames.Run(1);
        // One vertical drag instead of the full tutorial's two, then a two-tile drag up column 0;
        // the grid that follows equals the tutorial's second board again.
        Player.Drag(new[] { 0, 0 }, new[] { 1, 0 });
        Frames.Run(1);

        Assert.Equal(new[] { "01", "01", "01" }, Play.Grid());
    }

    [Fact]
    public void ClassicClearScoresAndTheTilesAboveFall()
    {
        Play.Start();
        Player.Load(Scenes.Classic);
        Frames.Run(1);
        string[] before = Play.Grid();
        // Chain scans from the bottom-left and tries upward first, so the pair it finds here is
        // vertical. The assertion below checks this because the column arithmetic depends on it.
        int[][] pair = Play.Chain(2);
        Assert.Equal(pair[0][1], pair[1][1]);
        Player.Drag(pair);
        Frames.Run(1);

        int column = pair[0][1], low = pair.Min(p => p[0]);
        // Reads the column bottom to top. For example, old "01123" with low 1 loses its two
        // cleared cells, and the tiles above fall to give "023..".
        string old = new string(before.Reverse().Select(row => row[column]).ToArray());
        string now = new string(Play.Grid().Reverse().Select(row => row[column]).ToArray());
        Assert.Equal(old.Remove(low, 2) + "..", now);
        // A two-tile clear scores 20, ten a tile.
        Assert.Equal("20", Play.Text("Score"));
    }

    [Fact]
    public void TimeModeClockRunsAfterTheFadeAndTimeUpEndsTheGame()
    {
        Play.Start(seed: 3);
        Player.Load(Scenes.TimeMode);
        Assert.Equal("60", Play.Text("Time"));
        Frames.Run(3);
        // Three seconds of frames take only two off the clock: the clock starts after the scene's
        // fade.
        Assert.Equal("58", Play.Text("Time"));
        Player.Drag(Play.Chain(2));
        Frames.Run(1);
        Assert.Equal(64, Play.Tiles());
        Assert.Equal("20", Play.Text("Score"));

        // Sixty more seconds run the clock out.
        Frames.Run(60);
        Assert.True(Play.Shown("GameOverPanel"));
        Assert.Equal("20", Play.Text("GameOverBest"));
        GameCenterClass.CreateInstance().ShowLeaderboard();
        // The leaderboard call is read back through the console output that Play captures.
        Assert.Contains("Leaderboard LEADERBOARD_ID_TIME_MODE: 20", Play.Log);
        Play.Again();
        // The restart on the same folder still has the best of 20, so game over saved it.
        Assert.Equal(20, Play.State.TimeModeBestScore);
    }

    [Fact]
    public void StepModeShowsItsHelpOnceAndCountsTheMoves()
    {
        Play.Start();
        Player.Load(Scenes.StepMode);
        Assert.True(Play.Shown("HelpPanel"));
        Player.Drag(Play.Chain(2));
        Frames.Run(1);
        // The clear counts while the help panel is up, taking the move count to 5.
        Assert.Equal("5", Play.Text("Steps"));

        Player.Click("StapUiScript", "HideHelp");
        Player.Drag(Play.Chain(2));
        Frames.Run(1);
        Assert.Equal("4", Play.Text("Steps"));
        Assert.Equal("20", Play.Text("Score"));

        Play.Again();
        Player.Load(Scenes.StepMode);
        // After the restart on the same data folder, the panel stays hidden and the count of 4 is
        // back, so both were saved.
        Assert.False(Play.Shown("HelpPanel"));
        Assert.Equal("4", Play.Text("Steps"));
    }

    [Fact]
    public void StepModeGameOverSavesTheBestAndSharesIt()
    {
        Play.Start();
        Play.State.IsShowSpetHelp = true;
        // Only the 1s at the left end touch. Chain(2) takes the bottom one and the one above it,
        // and with CurrStap at 1 that clear spends the last move. The game then ends on 20, short
        // of the 400 target.
        Play.State.StapSaveBlocks = Play.Board("11010101", "10101010");
        Play.State.CurrStap = 1;
        Play.State.StapCurrTager = 400;
        Player.Load(Scenes.StepMode);
        Player.Drag(Play.Chain(2));
        Frames.Run(3);

        Assert.True(Play.Shown("GameOverPanel"));
        Assert.Equal("20", Play.Text("GameOverBest"));
        GameCenterClass.CreateInstance().ShowLeaderboard();
        Assert.Contains("Leaderboard LEADERBOARD_ID_STEP_MODE: 20", Play.Log);
        Player.Click("StapUiScript", "ShareFriend");
        Assert.Contains("Share: my score in", Play.Log);
        // Sharing leaves a screen.png in the test's data folder.
        Assert.True(File.Exists(Path.Combine(Play.Folder, "screen.png")));
        Player.Click("StapUiScript", "ResultGameClicked");
        Frames.Run(1);
        // Playing again resets to 5 moves on a full board of 80 tiles.
        Assert.Equal("5", Play.Text("Steps"));
        Assert.Equal(80, Play.Tiles());
    }

    [Fact]
    public void SavedGameComesBackAtTheNextStart()
    {
        Play.Start();
        Player.Load(Scenes.Classic);
        Player.Drag(Play.Chain(2));
        Frames.Run(1);
        string[] board = Play.Grid();

        // A different seed on restart shows that the board comes from the save and not from a
        // fresh random fill.
        Play.Again(seed: 99);
        Player.Load(Scenes.Classic);
        Frames.Run(1);
        Assert.Equal(board, Play.Grid());
        Assert.Equal("20", Play.Text("Score"));
    }

    [Fact]
    public void AdsShowInGamesAndTheBannerHidesAtHome()
    {
        Play.Start();
        Player.Load(Scenes.Classic);
        Assert.Contains("Ad: banner shown", Play.Log);
        Player.Click("MainUiScript", "ResultGameClicked");
        // The result button plays a video ad, and the log shows it finishing.
        Assert.Contains("Ad: video Finished", Play.Log);
        Player.Click("MainUiScript", "HomeGameClicked");
        // One frame lets the scene change to Home take effect, and the banner is hidden on the
        // way.
        Frames.Step();
        Assert.Contains("Ad: banner hidden", Play.Log);
        Assert.Equal(Scenes.Home, Frames.SceneIndex);
    }

    [Fact]
    public void PaidPurchaseRemovesTheAds()
    {
        Play.Start();
        // The store declines every purchase, so no-ads stays off and the loading panel is not left
        // up.
        Player.Click("IapGameManager", "BuyAd");
        Assert.False(Play.Shown("LoadingPanel"));
        Assert.False(Play.State.NoAD);

        // A paid purchase is delivered by calling the game's ProcessPurchase directly, since the
        // store never calls it; a null product is enough for this handler.
        Object.FindObjectOfType<IapGameManager>().ProcessPurchase(new PurchaseEventArgs(null));
        Frames.Run(1);
        Assert.True(Play.Shown("NoAdsAlert"));
        Assert.False(Play.Shown("LoadingPanel"));
        Play.Again();
        Player.Load(Scenes.Classic);
        Player.Click("MainUiScript", "ResultGameClicked");
        Assert.True(Play.State.NoAD);
        // After the restart NoAD is still set, and a game logs neither the banner nor a video.
        Assert.DoesNotContain("Ad: banner shown", Play.Log);
        Assert.DoesNotContain("Ad: video", Play.Log);
    }

    [Fact]
    public void LeaderboardSignsInAndShowsEachModesBest()
    {
        Play.Start();
        // Each column holds a 0 and a 1 and each row alternates, so no two touching tiles match
        // and the game ends within three seconds with 500 short of the 1000 target.
        Play.State.SaveBlocks = Play.Board("01010101", "10101010");
        Play.State.CurrScore = 500;
        Play.State.CurrTager = 1000;
        Player.Load(Scenes.Classic);
        Frames.Run(3);
        GameCenterClass.CreateInstance().ShowLeaderboard();

        Assert.Contains("Play Games: signed in", Play.Log);
        Assert.Contains("Leaderboard LEADERBOARD_ID_SCORE: 500", Play.Log);
    }

    [Fact]
    public void FriendRowShowsRankFirstNameScoreAndPicture()
    {
        Play.Start();
        // The row keeps only the first word of the name and shows a 160x160 picture.
        Assert.Equal("3. Ann 1200 picture: 160x160", Player.Friend(3, "Ann Lee", 1200, "42"));
        Player.Click("FacebookUiScript", "ClosePanel");
        Assert.False(Play.Shown("FacebookPanel"));
    }

    [Fact]
    public void FootprintsAndTimerIconRunAndStop()
    {
        Play.Start();
        Player.Click("FootAm", "RunAm");
        Frames.Run(0.8f);
        Image foot = GameObject.Find("Foot0").GetComponent<Image>();
        float alpha = foot.color.a;
        Frames.Run(0.1f);
        // While the footprints run, the alpha of Foot0 changes from one frame step to the next,
        // and after StopAm it holds.
        Assert.NotEqual(alpha, foot.color.a);
        Player.Click("FootAm", "StopAm");
        alpha = foot.color.a;
        Frames.Run(0.3f);
        Assert.Equal(alpha, foot.color.a);

        Player.Load(Scenes.TimeMode);
        Transform icon = GameObject.Find("TimeIconImage").transform;
        // The first two seconds cover the fade before the clock starts. The icon turns while time
        // runs and holds still once the 60 seconds are up.
        Frames.Run(2);
        float angle = icon.localEulerAngles.z;
        Frames.Run(0.2f);
        Assert.NotEqual(angle, icon.localEulerAngles.z);
        Frames.Run(60);
        angle = icon.localEulerAngles.z;
        Frames.Run(0.2f);
        Assert.Equal(angle, icon.localEulerAngles.z);
    }
}
