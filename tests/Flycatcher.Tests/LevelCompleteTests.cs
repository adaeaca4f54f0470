/*
 * Covers finishing a level: scoring, saving, the next-level, retry and scoreboard choices, the
 * trial-mode limits, and the insertion rules of the private CheckHighScores. The first test plays
 * level 1 through the main menu. The others jump straight to the complete screen by setting
 * gameState to LevelComplete and running one frame. The trial test turns Guide.SimulateTrialMode
 * off partway through and always sets it back to true, because the flag is static and later games
 * start with it on. The scoreboard arrays hold board n at index 10n, with board 0 for totals.
 */
using System.IO;
using System.Linq;
using KeyboardPad;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Flycatcher.Tests
{
    public class LevelCompleteTests
    {
        [Fact]
        public void CompletingALevelCountsTheBonusSavesAndOffersNextLevelRetryAndScoreboard()
        {
            GameHost.Play(g =>
            {
                g.StartToMainMenu();
                g.Choose(MenuChoiceTypes.StartGame);
                g.Frames(30);
                // The loop ends only when requiredBugs reaches 0, so each successful shot must
                // bring it down.
                while (g.Level.requiredBugs > 0)
                    Assert.True(g.Shoot(g.Level.enemies[0]));
                // Reaching the centre of the first exit tile is what switches the state to
                // LevelComplete.
                g.WalkTo(g.Level.exitTiles[0].rectangle.Center.X);
                Assert.Equal(GameState.LevelComplete, g.State);
                // One more frame runs the complete screen, which writes the save file named after
                // the gamertag and scores level 1 into levelScores[0].
                g.Frame();
                Assert.True(File.Exists(Path.Combine(g.Saves, "YourGame_Save", "Tester")));
                Assert.True(g.Global.levelScores[0] > 0);

                // The private timer is allowed up to 300 frames to pass 500. After that, a single
                // A press moves on to level 2.
                Assert.True(g.FramesUntil(() => g.Get<int>("timer") >= 500, 300));
                g.Press(VirtualPad.A);
                Assert.Equal(GameState.PlayingGame, g.State);
                Assert.Equal(2, g.Level.levelNum);

                // The level is kept so the retry below can be shown to build a new Level object.
                Level played = g.Level;
                g.Global.gameState = GameState.LevelComplete;
                g.Frame();
                // A then B retries: the level number stays 2, but a new Level object is built.
                g.Press(VirtualPad.A);
                g.Press(VirtualPad.B);
                Assert.Equal(GameState.PlayingGame, g.State);
                Assert.Equal(2, g.Level.levelNum);
                Assert.NotSame(played, g.Level);

                g.Global.gameState = GameState.LevelComplete;
                g.Frame();
                // A then X opens the scoreboard of the level just finished, board 2.
                g.Press(VirtualPad.A);
                g.Press(VirtualPad.X);
                Assert.Equal(GameState.Scoreboards, g.State);
                Assert.Equal(2, g.Get<int>("scoreBoardNum"));
            });
        }

        [Fact]
        public void TrialRaisesNeitherHighestLevelNorScoreboardsAndEndsAtLevel20()
        {
            GameHost.Play(g =>
            {
                try
                {
                    g.StartToMainMenu();
                    g.StartLevel(1);
                    g.Global.gameState = GameState.LevelComplete;
                    g.Frame();
                    Assert.True(g.Global.levelScores[0] > 0);
                    // In trial mode, completing level 1 leaves highestLevel at 1 and every high
                    // score at 0, though the level score is still counted.
                    Assert.Equal(1, g.Global.highestLevel);
                    Assert.All(g.Global.highScores, score => Assert.Equal(0, score));
                    g.Press(VirtualPad.A);
                    g.Press(VirtualPad.A);
                    Assert.Equal(2, g.Level.levelNum);

                    // In trial mode, two A presses after level 20 leave the game on the complete
                    // screen, so the trial stops there.
                    g.StartLevel(20);
                    g.Global.gameState = GameState.LevelComplete;
                    g.Frame();
                    g.Press(VirtualPad.A);
                    g.Press(VirtualPad.A);
                    Assert.Equal(GameState.LevelComplete, g.State);

                    // With the trial off, the same A press carries on to level 21.
                    Guide.SimulateTrialMode = false;
                    g.Press(VirtualPad.A);
                    Assert.Equal(21, g.Level.levelNum);
                    g.Global.gameState = GameState.LevelComplete;
                    g.Frame();
                    // Completing level 21 raises highestLevel to 22 and puts its score at index
                    // 210, the first slot of board 21. The total goes to index 0, the first slot
                    // of board 0.
                    Assert.Equal(22, g.Global.highestLevel);
                    Assert.Equal(g.Global.levelScores[20], g.Global.highScores[210]);
                    Assert.Equal(g.Global.totalScore, g.Global.highScores[0]);
                }
                finally
                {
                    // Restoring the static flag keeps trial mode on for every later game.
                    Guide.SimulateTrialMode = true;
                }
            });
        }

        [Fact]
        public void CheckHighScoresPushesBeatenScoresDownAndKeepsOneTotalPerGamertag()
        {
            GameHost.Play(g =>
            {
                Global global = g.Global;
                int[] scores = { 900, 500, 300 };
                for (int i = 0; i < 3; i++)
                {
                    // Board 5 spans highScores[50..59]; only its first three places are seeded.
                    global.highScores[50 + i] = scores[i];
                    global.userNames[50 + i] = "p" + i;
                }
                global.highScores[0] = 2000;
                global.userNames[0] = "Other";
                global.highScores[1] = 1000;
                global.userNames[1] = "Tester";
                // The private userName is the gamertag CheckHighScores files entries under.
                g.Set("userName", "Tester");

                // Arguments are level 5, level score 600 and total 2500. 600 beats 500, so it
                // takes second place and pushes 500 and 300 down. On the totals board, 2500 beats
                // Other's 2000, and Tester's old 1000 is removed, so one total is kept per
                // gamertag and the freed slot becomes 0 with the name "_".
                g.Call("CheckHighScores", 5, 600, 2500);
                Assert.Equal(new[] { 900, 600, 500, 300, 0 }, global.highScores.Skip(50).Take(5));
                Assert.Equal(new[] { "p0", "Tester", "p1", "p2" }, global.userNames.Skip(50).Take(4));
                Assert.Equal(new[] { 2500, 2000, 0 }, global.highScores.Take(3));
                Assert.Equal(new[] { "Tester", "Other", "_" }, global.userNames.Take(3));

                // A tie does not beat a place, and a lower total leaves the player's entry alone.
                g.Call("CheckHighScores", 5, 500, 100);
                // 500 ties the existing 500, so it goes below it, at index 53, and 300 moves to
                // fifth.
                Assert.Equal(new[] { 900, 600, 500, 500, 300 }, global.highScores.Skip(50).Take(5));
                Assert.Equal("Tester", global.userNames[53]);
                Assert.Equal(new[] { 2500, 2000, 0 }, global.highScores.Take(3));
            });
        }
    }
}
