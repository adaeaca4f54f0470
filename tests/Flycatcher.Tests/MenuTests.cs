/*
 * Drives the menus one frame and button press at a time: start and continue, level choice, options
 * volumes, sign galleries, scoreboards, credits and exit. MainMenu forces the state to
 * LoadMainMenu and runs one frame, so the main menu is rebuilt from whatever state the game is in.
 * Volume uses reflection to reach the sound instance inside a playing XACT cue, so the options
 * test can see a volume change arrive at the music.
 */
using System.Reflection;
using KeyboardPad;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Flycatcher.Tests
{
    public class MenuTests
    {
        static void MainMenu(GameHost g)
        {
            // LoadMainMenu lasts a single frame and builds the menu, whose choices depend on
            // highestLevel and levelNum at that moment.
            g.Global.gameState = GameState.LoadMainMenu;
            g.Frame();
        }

        [Fact]
        public void StartGameAndContinue()
        {
            GameHost.Play(g =>
            {
                MainMenu(g);
                Assert.Equal("Start Game", g.Menu.menuChoices[0].menuString);
                g.Choose(MenuChoiceTypes.StartGame);
                Assert.Equal(GameState.PlayingGame, g.State);
                Assert.Equal(1, g.Level.levelNum);

                // What Load sets from a save that reached level 3.
                g.Global.highestLevel = 3;
                // With progress at level 3, the first choice reads "Continue" and starts level 3
                // instead of level 1.
                g.Global.levelNum = 3;
                MainMenu(g);
                Assert.Equal("Continue", g.Menu.menuChoices[0].menuString);
                g.Choose(MenuChoiceTypes.StartGame);
                Assert.Equal(3, g.Level.levelNum);

                // The playing state has no choices to highlight.
                Assert.Equal(GameState.PlayingGame, new Menu(g.Global, GameState.PlayingGame, false).gameState);
            });
        }

        [Fact]
        public void ChooseLevelBrowsesTheUnlockedLevelsOpensTheirScoreboardAndPlays()
        {
            GameHost.Play(g =>
            {
                g.Global.highestLevel = 3;
                MainMenu(g);
                g.Choose(MenuChoiceTypes.ChooseLevel);
                Assert.Equal(GameState.ChooseLevelMenu, g.State);
                // Three presses end on level 3, no higher than highestLevel.
                for (int i = 0; i < 3; i++)
                    g.Press(VirtualPad.DPadRight);
                Assert.Equal(3, g.Global.levelNum);
                g.Press(VirtualPad.DPadLeft);
                Assert.Equal(2, g.Global.levelNum);

                // X opens the scoreboard of the browsed level, 2. B then returns to the main menu
                // rather than to the level chooser.
                g.Press(VirtualPad.X);
                Assert.Equal(GameState.Scoreboards, g.State);
                Assert.Equal(2, g.Get<int>("scoreBoardNum"));
                g.Press(VirtualPad.B);
                Assert.Equal(GameState.MainMenu, g.State);

                g.Choose(MenuChoiceTypes.ChooseLevel);
                // The chooser still holds level 2, so A plays it.
                g.Press(VirtualPad.A);
                Assert.Equal(GameState.PlayingGame, g.State);
                Assert.Equal(2, g.Level.levelNum);
            });
        }

        [Fact]
        public void OptionsVolumesReachThePlayingMusic()
        {
            GameHost.Play(g =>
            {
                g.StartLevel(1);
                Cue music = g.Global.musicCue[0];
                float before = Volume(music);
                // Start pauses the level, and the music cue pauses with it.
                g.Press(VirtualPad.Start);
                Assert.True(music.IsPaused);
                g.Choose(MenuChoiceTypes.Options);
                Assert.Equal(GameState.OptionsGame, g.State);

                // Holding DPadRight for 20 frames and releasing it leaves musicVolume at 70. The
                // cue's sound instance gets louder while still paused.
                g.Pad.SetButton(VirtualPad.DPadRight, true);
                g.Frames(20);
                g.Pad.SetButton(VirtualPad.DPadRight, false);
                g.Frame();
                Assert.Equal(70, g.Global.musicVolume);
                Assert.True(Volume(music) > before);

                // DPadDown moves to the sound volume. 60 frames of DPadLeft bring soundVolume to 0
                // and leave musicVolume untouched.
                g.Press(VirtualPad.DPadDown);
                g.Pad.SetButton(VirtualPad.DPadLeft, true);
                g.Frames(60);
                g.Pad.SetButton(VirtualPad.DPadLeft, false);
                g.Frame();
                Assert.Equal(0, g.Global.soundVolume);
                Assert.Equal(70, g.Global.musicVolume);

                // Options opened from the pause menu return to Paused.
                g.Press(VirtualPad.B);
                Assert.Equal(GameState.Paused, g.State);
            });
        }

        /// <summary>
        /// The volume MonoGame gives the cue's playing sound, where XACT's variables end up.
        /// </summary>
        static float Volume(Cue cue)
        {
            // Follows Cue._curSound to its first sound clip, then to that clip's first event, then
            // to the event's SoundEffectInstance. Each step needs index 0 to exist.
            object sound = Field(cue, "_curSound");
            object clip = ((object[])Field(sound, "_soundClips"))[0];
            object wave = ((object[])Field(clip, "_events"))[0];
            return ((SoundEffectInstance)Field(wave, "_wav")).Volume;
        }

        static object Field(object o, string name)
        {
            // GetField returns null for a name that does not exist, so a renamed private field
            // shows up here as a NullReferenceException.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void SignpostReadInALevelOpensInTheSignsGalleriesAndAnUnreadOneDoesNot()
        {
            GameHost.Play(g =>
            {
                g.StartLevel(1);
                // At x 210 the spider stands by sign 0, and X opens it and marks it read.
                g.WalkTo(210);
                Assert.True(g.Global.signPosts[0].nearPlayer);
                g.Press(VirtualPad.X);
                Assert.Equal(GameState.GameSign, g.State);
                Assert.True(g.Global.signRead[0]);
                // No sign's text may begin with "Error".
                Assert.DoesNotContain(g.Global.signPosts, sign => sign.information.StartsWith("Error"));
                g.Press(VirtualPad.B);
                Assert.Equal(GameState.PlayingGame, g.State);

                // X on the frame the spider walks off the sign still shows that sign.
                Rectangle post = g.Global.signPosts[0].gamePos;
                g.Pad.SetAxis(VirtualPad.LeftX, 1);
                // Frames run while the spider's next-frame X, less 15 and truncated, is still left
                // of the post's right edge. For example, with Right 240, X 250 and speed 4,
                // (int)254.12 − 15 = 239 runs another frame, so the X press lands on the frame
                // that carries the spider off the post.
                while ((int)(g.Spider.position.X + g.Spider.speed.X + 0.12f) - 15 < post.Right)
                    g.Frame();
                g.Press(VirtualPad.X);
                g.Pad.SetAxis(VirtualPad.LeftX, 0);
                Assert.False(g.Spider.rectangle.Intersects(post));
                Assert.Equal(GameState.GameSign, g.State);
                Assert.Equal(0, g.Spider.selectedsign);
                g.Press(VirtualPad.B);

                g.Press(VirtualPad.Start);
                g.Choose(MenuChoiceTypes.Signs);
                Assert.Equal(GameState.PauseMenuSigns, g.State);
                // The pause gallery opens sign 0, which has been read. DPadRight then selects sign
                // 1, which is unread, so A stays in the gallery.
                g.Press(VirtualPad.A);
                Assert.Equal(GameState.PauseMenuReadSigns, g.State);
                g.Press(VirtualPad.B);
                g.Press(VirtualPad.DPadRight);
                g.Press(VirtualPad.A);
                Assert.Equal(GameState.PauseMenuSigns, g.State);
                g.Press(VirtualPad.B);
                Assert.Equal(GameState.Paused, g.State);

                // The main-menu gallery behaves the same, but here DPadDown selects the next sign.
                MainMenu(g);
                g.Choose(MenuChoiceTypes.Signs);
                Assert.Equal(GameState.MenuSign, g.State);
                g.Press(VirtualPad.A);
                Assert.Equal(GameState.MainMenuReadSigns, g.State);
                g.Press(VirtualPad.B);
                g.Press(VirtualPad.DPadDown);
                g.Press(VirtualPad.A);
                Assert.Equal(GameState.MenuSign, g.State);
                g.Press(VirtualPad.B);
                Assert.Equal(GameState.MainMenu, g.State);
            });
        }

        [Fact]
        public void HighScoreBoardsBrowseAndWrapFrom0To53()
        {
            GameHost.Play(g =>
            {
                MainMenu(g);
                g.Choose(MenuChoiceTypes.HighScores);
                Assert.Equal(GameState.Scoreboards, g.State);
                Assert.Equal(0, g.Get<int>("scoreBoardNum"));
                // Boards run 0 to 53 and wrap both ways: left from 0 gives 53, and two rights from
                // there give 0 and then 1.
                g.Press(VirtualPad.DPadLeft);
                Assert.Equal(53, g.Get<int>("scoreBoardNum"));
                g.Press(VirtualPad.DPadRight);
                g.Press(VirtualPad.DPadRight);
                Assert.Equal(1, g.Get<int>("scoreBoardNum"));
                g.Press(VirtualPad.B);
                Assert.Equal(GameState.MainMenu, g.State);
            });
        }

        [Fact]
        public void CreditsAndExitGame()
        {
            GameHost.Play(g =>
            {
                MainMenu(g);
                g.Choose(MenuChoiceTypes.Credits);
                Assert.Equal(GameState.Credits, g.State);
                g.Press(VirtualPad.B);
                Assert.Equal(GameState.MainMenu, g.State);

                bool exiting = false;
                // The Exiting handler records that choosing ExitGame made the game exit after one
                // more frame.
                g.Game.Exiting += (s, e) => exiting = true;
                g.Choose(MenuChoiceTypes.ExitGame);
                g.Frame();
                Assert.Equal(GameState.ExitGame, g.State);
                Assert.True(exiting);
            });
        }
    }
}
