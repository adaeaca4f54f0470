using KeyboardPad;
using Microsoft.Xna.Framework;
using Xunit;

namespace Flycatcher.Tests
{
    public class CaptureTests
    {
        [Fact]
        public void CapturedFliesScoreAndRaiseTheMultiplier()
        {
            GameHost.Play(g =>
            {
                g.StartLevel(1);
                Assert.Equal(4, g.Level.requiredBugs);
                // One fly in reach a shot: the others wait in the top right corner, beyond the
                // web's 500 pixels, so one web cannot catch two.
                Enemy[] flies = g.Level.enemies.ToArray();
                Rectangle home = flies[1].container, corner = new Rectangle(1020, 60, 120, 120);
                for (int i = 1; i < flies.Length; i++)
                    flies[i].container = flies[i].position = corner;
                Assert.True(g.Shoot(flies[0]));
                Assert.Equal(2, g.Level.multiplier);
                flies[1].container = flies[1].position = home;
                Assert.True(g.Shoot(flies[1]));
                Assert.Equal(4, g.Level.multiplier);
                Assert.Equal(2, g.Level.requiredBugs);
                Assert.Equal(2, g.Level.totalBugs);
                Assert.True(g.FramesUntil(() => g.Level.addScores.Count == 0, 400));
                Assert.Equal(5 + 10, g.Level.score);
            });
        }

        [Fact]
        public void WaspsAndFirefliesAreShotBeetlesNeedAHeldWebAndHornetsAWebBetweenPegs()
        {
            GameHost.Play(g =>
            {
                g.StartLevel(17);
                Enemy wasp = g.Level.enemies.Find(e => e.enemyType == EnemyTypes.Wasp);
                Assert.True(g.Shoot(wasp));
                Assert.Equal(EnemyTypes.Dead, wasp.enemyType);

                // A firefly is caught by a shot, but burns through a held web.
                g.StartLevel(24);
                Vector2 up = g.Spider.position - new Vector2(0, 200);
                Rectangle onTheWeb = new Rectangle(g.Spider.rectangle.Center.X - 10, 300, 20, 20);
                Assert.True(g.Shoot(g.Level.enemies.Find(e => e.enemyType == EnemyTypes.Ant)));
                Enemy firefly = g.Level.enemies.Find(e => e.enemyType == EnemyTypes.Ant);
                Assert.True(g.Fire(up, () => g.Spider.rope.ropeState == RopeState.taut));
                firefly.position = onTheWeb;
                g.Frame();
                Assert.Equal(EnemyTypes.Ant, firefly.enemyType);
                Assert.Equal(RopeState.retract, g.Spider.rope.ropeState);
                Assert.Contains(g.Level.levelemmitters, e => e.emitterType == EmitterTypes.WebFire);
                g.ReleaseWeb();

                // A beetle is caught by a held web, but a shot only sends the web back.
                g.StartLevel(14);
                Enemy[] beetles = g.Level.enemies.FindAll(e => e.enemyType == EnemyTypes.Beetle).ToArray();
                Assert.True(g.Fire(up, () => g.Spider.rope.ropeState == RopeState.taut));
                beetles[0].position = onTheWeb;
                g.Frame();
                Assert.Equal(EnemyTypes.Dead, beetles[0].enemyType);
                g.ReleaseWeb();
                beetles[1].position = onTheWeb;
                Assert.True(g.Fire(up, () => g.Spider.rope.ropeState == RopeState.retract));
                Assert.Equal(EnemyTypes.Beetle, beetles[1].enemyType);
                g.ReleaseWeb();

                // A hornet is caught only by the web that swinging from one peg across another spins.
                g.StartLevel(31);
                Enemy hornet = g.Level.enemies.Find(e => e.enemyType == EnemyTypes.Hornet);
                // Kept out of the level while the web is spun, so it cannot sting the spider first.
                g.Level.enemies.Remove(hornet);
                Tile peg = g.Level.pegs[0];
                Assert.True(g.Fire(new Vector2(peg.rectangle.Center.X, peg.rectangle.Center.Y), () => g.Spider.rope.pegged == peg));
                g.Pad.SetAxis(VirtualPad.LeftX, 1);
                g.Pad.SetButton(VirtualPad.LeftStick, true);
                Assert.True(g.FramesUntil(() => g.Level.treeWebs.Count == 1, 300));
                g.Pad.SetButton(VirtualPad.LeftStick, false);
                g.Pad.SetAxis(VirtualPad.LeftX, 0);
                g.ReleaseWeb();

                // The spider goes under the web and the hornet, coming from above, chases it through.
                Point middle = g.Level.thread[g.Level.thread.Count / 2];
                Assert.True(g.FramesUntil(() => g.Spider.spiderState == SpiderState.standing, 200));
                g.WalkTo(middle.X);
                int bugs = g.Level.totalBugs;
                hornet.position = new Rectangle(middle.X - 20, 60, 40, 40);
                g.Level.enemies.Add(hornet);
                Assert.True(g.FramesUntil(() => hornet.enemyType == EnemyTypes.Dead, 120));
                Assert.Equal(bugs - 1, g.Level.totalBugs);
                Assert.False(g.Global.buzzCue.IsPlaying);
            });
        }
    }
}
