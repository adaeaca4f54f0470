/*
 * Checks game content: that startup loads assets and starts the splash cue, that starting a level
 * plays its music, that maps 1 to 53 parse with the expected start, exit, bugs and signs, and that
 * the map loader rejects ragged lines. Every check runs inside GameHost.Play, whose callback
 * receives the running game. NewLevel builds a Level straight from the host's services, Global,
 * fonts and rumble object, so maps are loaded without going through the menus.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Flycatcher.Tests
{
    public class ContentTests
    {
        [Fact]
        public void GameLoadsItsTexturesFontsAndCuesAndALevelPlaysItsMusic()
        {
            GameHost.Play(g =>
            {
                // The first frame ran LoadContent: every texture, font and cue, and the splash cue.
                Assert.True(g.Global.splashCue.IsPlaying);
                // Starting level 1 must build its capture part and set the first music cue
                // playing.
                g.StartLevel(1);
                Assert.NotNull(g.Level.capturepart);
                Assert.True(g.Global.musicCue[0].IsPlaying);
            });
        }

        [Fact]
        public void EveryLevelMapLoadsWithAStartOnGroundAnExitItsSignsAndEnoughBugs()
        {
            // Levels with exactly one signpost; level 1 has five, level 3 has two, and every other
            // level has none.
            int[] oneSign = { 6, 8, 10, 11, 14, 17, 20, 22, 24, 28, 30, 31, 33, 35, 37, 44, 47, 53 };
            GameHost.Play(g =>
            {
                for (int n = 1; n <= 53; n++)
                {
                    Level level = NewLevel(g, n);
                    Assert.NotNull(level.player);
                    // The test treats tiles as 60 pixels square, so dividing the start position by
                    // 60 gives its column and row, and +1 picks the tile beneath it; a start at
                    // (90, 300) checks tile [1, 6].
                    Tile below = level.tiles[(int)level.player.position.X / 60, (int)level.player.position.Y / 60 + 1];
                    Assert.Contains(below.tileType, new[] { Tiletype.Ledge, Tiletype.Ground });
                    Assert.NotEmpty(level.exitTiles);
                    // The message names the level, so a failure in the 53-level loop says which
                    // map broke.
                    Assert.True(level.requiredBugs > 0 && level.totalBugs >= level.requiredBugs, "level " + n);
                    // The expected count is chosen per level: level 1 expects 5, level 3 expects
                    // 2, a level in oneSign (say 6) expects 1, and any other (say 7) expects 0.
                    Assert.Equal(n == 1 ? 5 : n == 3 ? 2 : oneSign.Contains(n) ? 1 : 0, level.signsOnLevel.Count);
                    // Each level is disposed before the next one is built, so the loop never holds
                    // more than one level at a time.
                    level.Dispose();
                }
            });
        }

        [Fact]
        public void LoadMapRefusesALineOfAnotherWidth()
        {
            // The map is written as level 99 into the output folder's Content/Levels, and the
            // finally block deletes it even when an assertion fails, so later runs never find it.
            string path = Path.Combine(AppContext.BaseDirectory, "Content", "Levels", "99.txt");
            GameHost.Play(g =>
            {
                try
                {
                    foreach ((string map, int line) in new[] { ("ddd\nSE\nddd\n", 2), ("ddd\nS.E\nddd\n\n", 4) })
                    {
                        File.WriteAllText(path, map);
                        // Assert.Throws passes only for exactly Exception, not for a subclass of
                        // it.
                        Exception e = Assert.Throws<Exception>(() => NewLevel(g, 99));
                        Assert.Contains("line " + line + " ", e.Message);
                    }
                }
                finally
                {
                    File.Delete(path);
                }
            });
        }

        static Level NewLevel(GameHost g, int n)
        {
            return new Level(g.Game.Services, g.Global, n, g.Get<SpriteFont>("font1"), g.Get<SpriteFont>("font2"), g.Get<Rumble>("rumbleObject"));
        }
    }
}
