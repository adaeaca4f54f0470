// Test helper: runs the real Game1 frame by frame (MonoGame's RunOneFrame) on one thread kept for
// it, since SDL and OpenGL answer only the thread that started them. Pad input goes through the
// keyboard pad's SDL virtual controller; each test saves into a folder of its own.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using KeyboardPad;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Flycatcher.Tests
{
    public sealed class GameHost
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        static VirtualPad pad;

        [DllImport("libSDL2-2.0.so.0")]
        static extern bool SDL_SetHint(string name, string value);

        static GameHost()
        {
            Environment.SetEnvironmentVariable("GAMERTAG", "Tester");
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
        }

        public Game1 Game;
        public string Saves;
        object platform;
        MethodInfo pumpEvents;

        public VirtualPad Pad => pad;
        public Global Global => Get<Global>("global");
        public Level Level => Get<Level>("level");
        public Menu Menu => Get<Menu>("menu");
        public Spider Spider => Level.player;
        public GameState State => Global.gameState;

        /// <summary>
        /// Runs the test on the game thread with a new Game1 saving into the given folder (a new
        /// one when none is given). Games are not disposed: disposing one shuts down MonoGame's
        /// OpenAL and SDL for the whole process, and with SDL the virtual pad.
        /// </summary>
        public static void Play(Action<GameHost> test, string saves = null)
        {
            ExceptionDispatchInfo failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        GameHost host = new GameHost { Saves = saves ?? Path.Combine(Path.GetTempPath(), "flycatcher-tests", Guid.NewGuid().ToString("N")) };
                        Environment.SetEnvironmentVariable("EASYSTORAGE_ROOT", host.Saves);
                        // Each game starts as the program does, before any save device is chosen.
                        Global.SaveDevice = null;
                        host.Game = new Game1 { IsFixedTimeStep = false };
                        host.platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.Game);
                        host.pumpEvents = host.platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (pad == null)
                        {
                            // Every test opens a window of its own; the pad is read whichever has the focus.
                            SDL_SetHint("SDL_JOYSTICK_ALLOW_BACKGROUND_EVENTS", "1");
                            pad = new VirtualPad();
                        }
                        host.Frame();
                        test(host);
                    }
                    catch (Exception e)
                    {
                        failure = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                done.Wait();
            }
            failure?.Throw();
        }

        public T Get<T>(string field) => (T)typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);

        public void Set(string field, object value) => typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game, value);

        public object Call(string method, params object[] args) => typeof(Game1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Game, args);

        /// <summary>
        /// One frame: SDL's events are read, as MonoGame's run loop does, then Update and Draw.
        /// </summary>
        public void Frame()
        {
            pumpEvents.Invoke(platform, null);
            Game.RunOneFrame();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        /// <summary>
        /// Runs frames until the condition holds, at most the given number.
        /// </summary>
        public bool FramesUntil(Func<bool> condition, int most)
        {
            for (int i = 0; i < most && !condition(); i++)
                Frame();
            return condition();
        }

        /// <summary>
        /// Presses a button for one frame and releases it on the next.
        /// </summary>
        public void Press(int button)
        {
            Pad.SetButton(button, true);
            Frame();
            Pad.SetButton(button, false);
            Frame();
        }

        /// <summary>
        /// Holds an axis for a number of frames, then lets it go.
        /// </summary>
        public void Hold(int axis, float value, int frames)
        {
            Pad.SetAxis(axis, value);
            Frames(frames);
            Pad.SetAxis(axis, 0);
        }

        /// <summary>
        /// Moves the menu's highlight to a choice with the D-pad and chooses it with A.
        /// </summary>
        public void Choose(MenuChoiceTypes choice)
        {
            int index = Menu.menuChoices.FindIndex(c => c.menuType == choice);
            while (Menu.currentSelection != index)
                Press(Menu.currentSelection < index ? VirtualPad.DPadDown : VirtualPad.DPadUp);
            Press(VirtualPad.A);
        }

        /// <summary>
        /// The start: the pre-splash runs out, Start on the splash screen, and the main menu.
        /// </summary>
        public void StartToMainMenu()
        {
            FramesUntil(() => State == GameState.SplashScreen, 300);
            Press(VirtualPad.Start);
            FramesUntil(() => State == GameState.MainMenu, 10);
        }

        /// <summary>
        /// Starts a level the way Start Game does, through the LoadGame state, and lets the
        /// spider land.
        /// </summary>
        public void StartLevel(int levelNum)
        {
            Global.levelNum = levelNum;
            Global.gameState = GameState.LoadGame;
            Frames(30);
        }

        /// <summary>
        /// Walks with the left stick and lets go in time to stop at x, or stops early if the
        /// spider dies or the level ends.
        /// </summary>
        public void WalkTo(float x)
        {
            for (int i = 0; i < 900 && State == GameState.PlayingGame && Spider.spiderState != SpiderState.dying && Spider.spiderState != SpiderState.dead; i++)
            {
                float ahead = x - Spider.position.X;
                float stopping = Spider.speed.X * Spider.speed.X / 0.16f;
                if (Math.Abs(ahead) < 3 || (Math.Sign(ahead) == Math.Sign(Spider.speed.X) && Math.Abs(ahead) <= stopping))
                    break;
                Pad.SetAxis(VirtualPad.LeftX, Math.Sign(ahead));
                Frame();
            }
            Pad.SetAxis(VirtualPad.LeftX, 0);
            FramesUntil(() => Spider.speed.X == 0 || State != GameState.PlayingGame, 60);
        }

        /// <summary>
        /// Points the right stick at a place in the level, as seen from the spider's centre, so that
        /// the stick the game reads (after MonoGame's dead zone) gives that angle.
        /// </summary>
        public void Aim(Vector2 target)
        {
            Vector2 d = target - new Vector2(Spider.rectangle.Center.X, Spider.rectangle.Center.Y);
            double want = Math.Atan2(d.Y, d.X), raw = want;
            for (int i = 0; i < 4; i++)
            {
                Pad.SetAxis(VirtualPad.RightX, (float)Math.Cos(raw));
                Pad.SetAxis(VirtualPad.RightY, (float)Math.Sin(raw));
                pumpEvents.Invoke(platform, null);
                Vector2 stick = GamePad.GetState(PlayerIndex.One, GamePadDeadZone.IndependentAxes).ThumbSticks.Right;
                raw += Math.IEEERemainder(want - Math.Atan2(-stick.Y, stick.X), 2 * Math.PI);
            }
        }

        /// <summary>
        /// Aims at a place and holds the right trigger until the condition holds (at most 15
        /// frames); the stick is let go, the trigger stays held.
        /// </summary>
        public bool Fire(Vector2 target, Func<bool> condition)
        {
            Aim(target);
            Pad.SetAxis(VirtualPad.RightTrigger, 1);
            bool met = FramesUntil(condition, 15);
            Pad.SetAxis(VirtualPad.RightX, 0);
            Pad.SetAxis(VirtualPad.RightY, 0);
            return met;
        }

        /// <summary>
        /// Lets go of the trigger and waits for the web to come back.
        /// </summary>
        public void ReleaseWeb()
        {
            Pad.SetAxis(VirtualPad.RightTrigger, 0);
            FramesUntil(() => Spider.rope.ropeState == RopeState.none, 40);
        }

        /// <summary>
        /// Shoots the web at a bug until a bug is caught, trying again as the bug moves about.
        /// </summary>
        public bool Shoot(Enemy enemy)
        {
            int bugs = Level.totalBugs;
            for (int attempt = 0; attempt < 15 && Level.totalBugs == bugs; attempt++)
            {
                Fire(new Vector2(enemy.position.Center.X, enemy.position.Center.Y), () => Level.totalBugs < bugs);
                ReleaseWeb();
            }
            return Level.totalBugs < bugs;
        }
    }
}
