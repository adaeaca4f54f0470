/*
 * Plays levels through the virtual pad and checks the spider's movement: walking, jumping under
 * gravity, the web's fire, climb, swing and release, stamina spent on slow time and propel, bumper
 * zoom, three hazards that kill, and the pause menu. Axes follow the keyboard stub: LeftY −1 is
 * up, and screen Y grows downward, so a smaller Y is higher. Each test starts a level through
 * g.StartLevel and then sets pad axes and buttons, which persist until they are set back.
 */
using System;
using KeyboardPad;
using Microsoft.Xna.Framework;
using Xunit;

namespace Flycatcher.Tests
{
    public class PlayTests
    {
        [Fact]
        public void SpiderWalksAndJumps()
        {
            GameHost.Play(g =>
            {
                g.StartLevel(1);
                Vector2 start = g.Spider.position;
                // 20 frames of full right stick walk the spider, and 60 frames with the stick at
                // rest bring it to a stop more than 30 pixels further right.
                g.Pad.SetAxis(VirtualPad.LeftX, 1);
                g.Frames(20);
                Assert.Equal(SpiderState.walking, g.Spider.spiderState);
                g.Pad.SetAxis(VirtualPad.LeftX, 0);
                g.Frames(60);
                Assert.Equal(SpiderState.standing, g.Spider.spiderState);
                Assert.True(g.Spider.position.X > start.X + 30);

                // top keeps the smallest Y, the highest point reached. The jump must rise over 50
                // pixels and land within 2 of the starting height.
                float ground = g.Spider.position.Y, top = ground;
                g.Press(VirtualPad.A);
                for (int i = 0; i < 90; i++)
                {
                    float fall = g.Spider.speed.Y;
                    g.Frame();
                    top = Math.Min(top, g.Spider.position.Y);
                    // Falling through the air gains 0.1 a frame.
                    if (fall > 0 && g.Spider.speed.Y > 0)
                        Assert.Equal(fall + 0.1f, g.Spider.speed.Y, 0.001f);
                }
                Assert.True(top < ground - 50);
                Assert.InRange(g.Spider.position.Y, ground - 2, ground + 2);
            });
        }

        [Fact]
        public void WebFiresAttachesClimbsSwingsAndLetsGo()
        {
            GameHost.Play(g =>
            {
                g.StartLevel(1);
                Vector2 start = g.Spider.position;
                // Firing 200 pixels straight up must end with a taut rope anchored within the top
                // 60 pixels.
                Assert.True(g.Fire(start - new Vector2(0, 200), () => g.Spider.rope.ropeState == RopeState.taut));
                Assert.True(g.Spider.rope.endPos.Y < 60);

                // Holding up turns the spider to climbing within 60 frames. Thirty more frames
                // lift it over 60 pixels above the start.
                g.Pad.SetAxis(VirtualPad.LeftY, -1);
                Assert.True(g.FramesUntil(() => g.Spider.spiderState == SpiderState.climbing, 60));
                g.Frames(30);
                Assert.True(g.Spider.position.Y < start.Y - 60);
                g.Pad.SetAxis(VirtualPad.LeftY, 0);

                g.Pad.SetAxis(VirtualPad.LeftX, 1);
                for (int i = 0; i < 30; i++)
                {
                    // The rope vector is read before the frame, so the dot product compares the
                    // new speed against the rope as it was.
                    Vector2 rope = g.Spider.rope.ropeVector;
                    g.Frame();
                    // A swing on the taut rope moves the spider across the rope, never along it.
                    if (g.Spider.rope.ropeState == RopeState.taut)
                        Assert.Equal(0, Vector2.Dot(g.Spider.speed, rope), 0.000001f);
                }
                g.Pad.SetAxis(VirtualPad.LeftX, 0);
                Assert.Equal(SpiderState.swinging, g.Spider.spiderState);
                Assert.True(g.Spider.position.X > start.X + 10);

                // Letting go drops the rope at once, and within 60 frames the spider lands and
                // stands.
                g.ReleaseWeb();
                Assert.Equal(RopeState.none, g.Spider.rope.ropeState);
                g.Frames(60);
                Assert.Equal(SpiderState.standing, g.Spider.spiderState);
            });
        }

        [Fact]
        public void SlowTimeAndPropelSpendStamina()
        {
            GameHost.Play(g =>
            {
                g.StartLevel(1);
                // Holding the left trigger for 10 frames turns on slow time at speed factor 0.2,
                // spends stamina and changes the music pitch. One frame after release, the factor
                // is back to 1.
                g.Pad.SetAxis(VirtualPad.LeftTrigger, 1);
                g.Frames(10);
                Assert.True(g.Spider.slowDown);
                Assert.Equal(0.2f, g.Spider.speedAdjust);
                Assert.True(g.Spider.stamina < 97);
                Assert.True(g.Global.musicPitch > 0);
                g.Pad.SetAxis(VirtualPad.LeftTrigger, 0);
                g.Frame();
                Assert.Equal(1f, g.Spider.speedAdjust);

                g.Fire(g.Spider.position - new Vector2(0, 200), () => g.Spider.rope.ropeState == RopeState.taut);
                // Thirty frames of up put the spider on the rope before propel is measured.
                g.Hold(VirtualPad.LeftY, -1, 30);
                float stamina = g.Spider.stamina;
                g.Pad.SetAxis(VirtualPad.LeftX, 1);
                // Stick right with the left stick pressed, for 20 frames, must cost more than 3
                // stamina.
                g.Pad.SetButton(VirtualPad.LeftStick, true);
                g.Frames(20);
                g.Pad.SetButton(VirtualPad.LeftStick, false);
                g.Pad.SetAxis(VirtualPad.LeftX, 0);
                Assert.True(g.Spider.stamina < stamina - 3);
            });
        }

        [Fact]
        public void LeftBumperZoomsOutUntilLetGo()
        {
            GameHost.Play(g =>
            {
                g.StartLevel(1);
                // The normal zoom of 3 is checked only after the level's start timer has run out,
                // within 5000 frames.
                g.FramesUntil(() => g.Level.startTimer < 0, 5000);
                Assert.Equal(3f, g.Spider.zoom);
                // Zoom follows the bumper with no easing: far on the frame it is pressed, and 3
                // again on the frame it is let go.
                g.Pad.SetButton(VirtualPad.LeftShoulder, true);
                g.Frame();
                Assert.Equal(g.Spider.farZoom, g.Spider.zoom);
                g.Pad.SetButton(VirtualPad.LeftShoulder, false);
                g.Frame();
                Assert.Equal(3f, g.Spider.zoom);
            });
        }

        [Fact]
        public void WaterGasAndFireKillTheSpiderAndAOrBackRestartsTheLevel()
        {
            GameHost.Play(g =>
            {
                // Level 8 at x 660 drowns the spider within 120 frames. A then builds a new Level
                // with the spider standing.
                g.StartLevel(8);
                g.WalkTo(660);
                Assert.True(g.FramesUntil(() => g.Spider.spiderState == SpiderState.dead, 120));
                Assert.Equal("drowned", g.Spider.deathState);
                Level drowned = g.Level;
                g.Press(VirtualPad.A);
                Assert.NotSame(drowned, g.Level);
                Assert.Equal(SpiderState.standing, g.Spider.spiderState);

                g.StartLevel(28);
                g.WalkTo(630);
                Assert.True(g.FramesUntil(() => g.Spider.spiderState == SpiderState.dead, 120));
                Assert.Equal("gassed", g.Spider.deathState);

                // On level 20, the spider must also jump at x 630 before it burns.
                g.StartLevel(20);
                g.WalkTo(630);
                g.Press(VirtualPad.A);
                Assert.True(g.FramesUntil(() => g.Spider.spiderState == SpiderState.dead, 120));
                Assert.Equal("burnt", g.Spider.deathState);

                Level burnt = g.Level;
                // Back restarts as A does, putting the spider back at level 20's start, x 90.
                g.Press(VirtualPad.Back);
                Assert.NotSame(burnt, g.Level);
                Assert.Equal(GameState.PlayingGame, g.State);
                Assert.Equal(90, g.Spider.position.X);
            });
        }

        [Fact]
        public void PauseMenuResumesRestartsAndExitsTheLevel()
        {
            GameHost.Play(g =>
            {
                g.StartLevel(1);
                g.Press(VirtualPad.Start);
                Assert.Equal(GameState.Paused, g.State);
                Assert.True(g.Global.musicCue[0].IsPaused);
                // The first pause choice shares the StartGame type and resumes both play and
                // music.
                g.Choose(MenuChoiceTypes.StartGame);
                Assert.Equal(GameState.PlayingGame, g.State);
                Assert.False(g.Global.musicCue[0].IsPaused);

                Level before = g.Level;
                g.Press(VirtualPad.Start);
                g.Choose(MenuChoiceTypes.RestartLevel);
                Assert.Equal(GameState.PlayingGame, g.State);
                Assert.NotSame(before, g.Level);

                g.Press(VirtualPad.Start);
                g.Choose(MenuChoiceTypes.ExitLevel);
                Assert.Equal(GameState.MainMenu, g.State);
            });
        }
    }
}
