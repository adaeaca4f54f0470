/*
 * Covers startup and saving. The first test goes from PreSplash through the splash screen and
 * sign-in to the main menu, then checks the sign-in handler and the purchase choice. The second
 * test runs GameHost.Play several times on one saves folder: each later run is given the folder
 * and loads what the earlier runs wrote, while the test edits, deletes and truncates those files
 * between runs.
 */
using System.IO;
using System.Linq;
using EasyStorage;
using KeyboardPad;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Flycatcher.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartSignsInPicksTheDiskAndReachesTheMainMenuWherePurchaseLeavesTheTrial()
        {
            GameHost.Play(g =>
            {
                Assert.Equal(GameState.PreSplash, g.State);
                Assert.True(g.FramesUntil(() => g.State == GameState.SplashScreen, 300));
                // Start held for several frames asks for a save device once.
                g.Pad.SetButton(VirtualPad.Start, true);
                // Three frames of Start still add only one SharedSaveDevice component.
                g.Frames(3);
                g.Pad.SetButton(VirtualPad.Start, false);
                Assert.True(g.FramesUntil(() => g.State == GameState.MainMenu, 10));
                Assert.Single(g.Game.Components.OfType<SharedSaveDevice>());
                Assert.Equal("Tester", Gamer.SignedInGamers[PlayerIndex.One].Gamertag);
                // The options file is named after the signed-in gamertag.
                Assert.Equal("Tester", g.Global.fileName_options);
                Assert.True(Global.SaveDevice.IsReady);
                // Scores never played pass their own check.
                Assert.True(g.Global.CheckScores(g.Global.levelScores[0], g.Global.levelScoresCheck[0]));
                Assert.True(g.Global.CheckScores(g.Global.totalScore, g.Global.totalScoreCheck));

                // A sign-in on a controller other than the controlling one leaves the profile as it is.
                g.Set("whocontrols", PlayerIndex.Two);
                // CheckSignIn is called with a null sender and empty event arguments while
                // controller Two is set as controlling, then control is set back to One.
                g.Call("CheckSignIn", null, new SignedInEventArgs());
                Assert.Equal("Tester", g.Global.fileName_options);
                g.Set("whocontrols", PlayerIndex.One);

                Assert.Equal("Purchase Game", g.Menu.menuChoices.Last().menuString);
                // In this harness, choosing Purchase Game leaves trial mode on and stays on the
                // main menu.
                g.Choose(MenuChoiceTypes.PurchaseGame);
                Assert.True(Guide.IsTrialMode);
                Assert.Equal(GameState.MainMenu, g.State);
            });
        }

        [Fact]
        public void SaveWritesWhatTheNextStartLoads()
        {
            string saves = null;
            GameHost.Play(g =>
            {
                saves = g.Saves;
                g.StartToMainMenu();
                g.Choose(MenuChoiceTypes.StartGame);
                g.Frames(30);
                // Reading sign 0 on level 1 before completing it puts both the score and the read
                // sign into the save.
                g.WalkTo(210);
                g.Press(VirtualPad.X);
                g.Press(VirtualPad.B);
                g.Global.gameState = GameState.LevelComplete;
                g.Frame();
                Assert.True(File.Exists(Path.Combine(saves, "YourGame_Save", "Tester")));
                Assert.True(File.Exists(Path.Combine(saves, "YourGame_Save", "FlyCatcher_Scores")));
            });
            int score = 0;
            // The saves folder from the first run is passed in, so this start loads level 1's
            // score and sign 0 as read. A read sign's source rectangle moves to the second
            // 60-pixel cell.
            GameHost.Play(g =>
            {
                g.StartToMainMenu();
                score = g.Global.levelScores[0];
                Assert.True(score > 0);
                Assert.True(g.Global.signPosts[0].read);
                Assert.Equal(new Rectangle(60, 0, 60, 60), g.Global.signPosts[0].sourceSign);
                Assert.False(g.Global.signPosts[1].read);
            }, saves);

            // A score changed in the file no longer matches its check value, so it is reset.
            string options = Path.Combine(saves, "YourGame_Save", "Tester");
            string[] lines = File.ReadAllLines(options);
            // The second line of the options file holds level 1's score. Raising it by 1000 breaks
            // its check, so only that score resets to 0, while the read sign still loads.
            lines[1] = (score + 1000).ToString();
            File.WriteAllLines(options, lines);
            GameHost.Play(g =>
            {
                g.StartToMainMenu();
                Assert.Equal(0, g.Global.levelScores[0]);
                Assert.True(g.Global.signPosts[0].read);
            }, saves);

            // A profile with no save of its own still reads the scoreboards that others saved.
            File.Delete(options);
            // The scores file alternates score and name lines: the pair 1000/Other, then 609 pairs
            // of 0/_, for 1220 lines in all.
            File.WriteAllLines(Path.Combine(saves, "YourGame_Save", "FlyCatcher_Scores"), new[] { "1000", "Other" }.Concat(Enumerable.Repeat(new[] { "0", "_" }, 609).SelectMany(pair => pair)));
            GameHost.Play(g =>
            {
                g.StartToMainMenu();
                Assert.Equal(1000, g.Global.highScores[0]);
                Assert.Equal("Other", g.Global.userNames[0]);
            }, saves);

            // A cut-short save does not hold the game on the splash screen.
            File.WriteAllLines(options, lines.Take(10));
            GameHost.Play(g =>
            {
                // The options file here is the edited one cut to its first 10 lines, and startup
                // must still reach the main menu.
                g.StartToMainMenu();
                Assert.Equal(GameState.MainMenu, g.State);
            }, saves);
        }
    }
}
