using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

// One game at a time: MonoGame and its GL context are not for parallel runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SInv.Tests
{
    /// <summary>SDL's button numbers for a game controller.</summary>
    enum Btn { A = 0, B = 1, X = 2, Y = 3, Back = 4, Start = 6, DPadUp = 11, DPadDown = 12, DPadLeft = 13, DPadRight = 14 }

    /// <summary>A virtual SDL game controller, which MonoGame reports as a connected pad.</summary>
    class Pad
    {
        const string Lib = "libSDL2-2.0.so.0";

        [StructLayout(LayoutKind.Sequential)]
        struct Desc
        {
            public ushort version, type, naxes, nbuttons, nhats, vendor, product, padding;
            public uint buttonMask, axisMask;
            public IntPtr name, userdata, update, setPlayerIndex, rumble, rumbleTriggers, setLED, sendEffect;
        }

        [DllImport(Lib)] static extern int SDL_JoystickAttachVirtualEx(ref Desc desc);
        [DllImport(Lib)] static extern IntPtr SDL_JoystickOpen(int index);
        [DllImport(Lib)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(Lib)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(Lib)] static extern void SDL_JoystickUpdate();
        [DllImport(Lib)] static extern int SDL_JoystickDetachVirtual(int index);

        readonly IntPtr handle;
        readonly int index;

        public Pad()
        {
            var desc = new Desc { version = 1, type = 1, naxes = 6, nbuttons = 15, buttonMask = 0x7FFF, axisMask = 0x3F };
            index = SDL_JoystickAttachVirtualEx(ref desc);
            Assert.True(index >= 0, "virtual pad not attached");
            handle = SDL_JoystickOpen(index);
            RightTrigger(false);
        }

        public void Set(Btn button, bool down)
        {
            SDL_JoystickSetVirtualButton(handle, (int)button, (byte)(down ? 1 : 0));
            SDL_JoystickUpdate();
        }

        /// <summary>Left stick X from -1 to 1.</summary>
        public void Stick(float x)
        {
            SDL_JoystickSetVirtualAxis(handle, 0, (short)(x * 32767));
            SDL_JoystickUpdate();
        }

        /// <summary>Unplugs the pad.</summary>
        public void Detach() => SDL_JoystickDetachVirtual(index);

        /// <summary>SDL maps the full axis onto the trigger: released is its lowest value.</summary>
        public void RightTrigger(bool down)
        {
            SDL_JoystickSetVirtualAxis(handle, 5, (short)(down ? 32767 : -32768));
            SDL_JoystickUpdate();
        }
    }

    /// <summary>
    /// Runs a new Game1 as Program.Main does, with a component that plays a script once per
    /// Update, after the game's own logic. A script yields a frame count to wait, or another
    /// script to run first. Each game runs in a process of its own (this assembly's Main), as
    /// MonoGame's DesktopGL cannot make a second game in one process.
    /// </summary>
    class Run : DrawableGameComponent
    {
        public readonly Game1 G;
        public readonly Pad Pad;
        readonly Stack<IEnumerator> scripts = new Stack<IEnumerator>();
        int wait;
        Exception error;
        bool grab;
        public Color[] Frame;

        Run(Game1 game, Func<Run, IEnumerable<object>> script) : base(game)
        {
            G = game;
            Pad = new Pad();
            scripts.Push(script(this).GetEnumerator());
        }

        /// <summary>Plays a static script method in a new process; exits: the game is to quit before the script ends.</summary>
        public static void Play(Func<Run, IEnumerable<object>> script, bool exits = false)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in new[] { "exec", typeof(Run).Assembly.Location, script.Method.DeclaringType.FullName, script.Method.Name, exits.ToString() })
                start.ArgumentList.Add(arg);
            using (Process child = Process.Start(start))
            {
                var output = child.StandardOutput.ReadToEndAsync();
                var errors = child.StandardError.ReadToEndAsync();
                if (!child.WaitForExit(600000))
                    child.Kill(true);
                child.WaitForExit();
                Assert.True(child.ExitCode == 0, output.Result + errors.Result);
            }
        }

        static int Main(string[] args)
        {
            var method = typeof(Run).Assembly.GetType(args[0]).GetMethod(args[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            var script = (Func<Run, IEnumerable<object>>)method.CreateDelegate(typeof(Func<Run, IEnumerable<object>>));
            try
            {
                Run run;
                using (Game1 game = new Game1())
                {
                    run = new Run(game, script);
                    game.Components.Add(run);
                    game.Run();
                }
                if (run.error != null)
                    return Fail(run.error);
                if (bool.Parse(args[2]) == (run.scripts.Count == 0))
                    throw new Exception(run.scripts.Count == 0 ? "the game did not quit" : "the game quit before the script ended");
                return 0;
            }
            catch (Exception e)
            {
                return Fail(e);
            }
        }

        static int Fail(Exception e)
        {
            Console.Error.WriteLine(e);
            return 1;
        }

        public override void Update(GameTime gameTime)
        {
            try
            {
                while (wait <= 0 && scripts.Count > 0)
                {
                    var top = scripts.Peek();
                    if (!top.MoveNext())
                        scripts.Pop();
                    else if (top.Current is IEnumerable sub)
                        scripts.Push(sub.GetEnumerator());
                    else
                        wait = (int)top.Current;
                }
                wait--;
                if (scripts.Count == 0)
                    G.Exit();
            }
            catch (Exception e)
            {
                // What the game was doing, for a failure seen only now and then.
                string screen = Screens == null ? null : Array.Find(typeof(GameScreen).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance),
                    f => f.Name != "currentBg" && f.GetValue(Screens) == (object)Screens.currentBg)?.Name;
                error = new Exception($"screen {screen}, level {Screens?.difficulty}, in play {InPlay}, paused {Paused}, "
                    + $"life {Player?.life}, aliens {Enemies?.Count}, bosses {Bosses?.Count}, end boss phase {EndBoss?.phase} life {EndBoss?.life}", e);
                scripts.Clear();
                G.Exit();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (!grab)
                return;
            var frame = new Color[1280 * 720];
            GraphicsDevice.GetBackBufferData(frame);
            // Every frame the game draws is opaque; a clear one is a read that failed (seen now
            // and then under load, early in a run), so the next frame is read instead.
            if (frame[0].A == 0)
                return;
            Frame = frame;
            grab = false;
        }

        // The game's own parts, as Game1 joins them.
        public T Field<T>(string name) => (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(G);
        public GameScreen Screens => Field<GameScreen>("testScreens");
        public Player Player => Field<Player>("testPlayer");
        public List<Enemy> Enemies => Field<List<Enemy>>("testEnemy");
        public List<Boss> Bosses => Field<List<Boss>>("testBoss");
        public EndBoss EndBoss => Field<EndBoss>("endboss");
        public Cue Cue => Field<Cue>("cue");
        public bool Paused => Field<bool>("Paused");
        public bool InPlay => Field<bool>("startGame");
        public static T Private<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        public IEnumerable<object> Tap(Btn button)
        {
            Pad.Set(button, true);
            yield return 1;
            Pad.Set(button, false);
            yield return 1;
        }

        public IEnumerable<object> Until(Func<bool> done, int frames, string what)
        {
            for (int i = 0; !done(); i++)
            {
                if (i >= frames)
                    throw new Exception("timed out waiting for " + what);
                yield return 1;
            }
        }

        /// <summary>Waits for the next drawn frame and keeps it in Frame.</summary>
        public IEnumerable<object> Grab()
        {
            Frame = null;
            grab = true;
            return Until(() => Frame != null, 60, "a drawn frame");
        }

        public Color Pixel(int x, int y) => Frame[y * 1280 + x];

        /// <summary>Counts the pixels inside a screen rectangle of the last grab that match.</summary>
        public int Count(Rectangle area, Func<Color, bool> match)
        {
            int n = 0;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (match(Pixel(x, y)))
                        n++;
            return n;
        }

        public int Count(Rectangle area, Color colour) => Count(area, c => c == colour);

        /// <summary>From the title screen, Start on this pad, then A on Start: the level opens.</summary>
        public IEnumerable<object> StartLevel(int difficulty = 1)
        {
            yield return Until(() => Screens != null, 120, "the title screen");
            yield return Tap(Btn.Start);
            Screens.difficulty = difficulty;
            yield return Tap(Btn.A);
            yield return Until(() => InPlay, 300, "the level to open");
        }

        /// <summary>Back to the main menu from play: pause, restart, then B on the retry screen ends the game.</summary>
        public IEnumerable<object> BackToMenu()
        {
            yield return Tap(Btn.Start);
            yield return Tap(Btn.Back);
            yield return Tap(Btn.B);
            yield return 2;
            Assert.Same(Screens.mainMenu, Screens.currentBg);
        }

        /// <summary>
        /// Presses Y until a grab shows the red sign-in message in the given screen area. The
        /// message lasts one frame, as the stand-in's guide closes at the next Update, and a frame
        /// is not drawn after every Update.
        /// </summary>
        public IEnumerable<object> SignInMessage(Rectangle area)
        {
            bool shown = false;
            for (int i = 0; i < 10 && !shown; i++)
            {
                yield return 10;
                Pad.Set(Btn.Y, true);
                yield return 1;
                Assert.True(Screens.ShowLiveMessage);
                yield return Grab();
                Pad.Set(Btn.Y, false);
                shown = Count(area, new Color(255, 0, 0)) > 100;
            }
            Assert.True(shown, "sign-in message");
        }

        /// <summary>
        /// Clears level 1 as level 15 (the last the full game's options reach), waits out the
        /// boss-entry scene and starts the final fight with A.
        /// </summary>
        public IEnumerable<object> FinalFight()
        {
            yield return StartLevel();
            Screens.difficulty = 15;
            yield return Fight(() => !InPlay, 4000, "the level clear");
            Assert.Same(Screens.bossEnter, Screens.currentBg);
            yield return Until(() => Screens.completeShow, 1200, "mission complete");
            yield return Tap(Btn.A);
            yield return Until(() => InPlay, 200, "the countdown");
        }

        /// <summary>
        /// Waits under a boss's muzzle, without firing, until one of its special shots has hit;
        /// while it fires none, the ship keeps out of the way of its other shots.
        /// </summary>
        public IEnumerable<object> UnderFire(Boss boss, Func<bool> hit)
        {
            for (int i = 0; i < 30 && !hit(); i++)
            {
                yield return Fight(() => boss.isfiringSpec || hit(), 3000, "a special attack", shoot: false);
                float muzzle = boss.sweetSpot.Center.X;
                yield return Aim(() => muzzle);
                for (int f = 0; f < 90 && !hit(); f++)
                    yield return 1;
            }
            Assert.True(hit(), "a boss's special shot");
        }

        /// <summary>Play-area X of the left edge of the ship's next shot.</summary>
        public float Gun => Player.position.X + Player.sprite.Width / 2;

        /// <summary>Steers the ship until its next shot's left edge is within 3 px of x(), or of the nearest spot 10 px off a wall.</summary>
        public IEnumerable<object> Aim(Func<float> x)
        {
            Func<float> to = () => Math.Clamp(x(), 10 + Player.sprite.Width / 2, G.gameScreenSize.X - 10 - Player.sprite.Width / 2);
            for (int i = 0; Math.Abs(to() - Gun) >= 3; i++)
            {
                if (i >= 1200)
                    throw new Exception("timed out aiming");
                Pad.Stick(Math.Sign(to() - Gun));
                yield return 1;
            }
            Pad.Stick(0);
        }

        /// <summary>The shots that can hit the ship: the bosses' and those the force field sent back.</summary>
        List<Bullet> Incoming()
        {
            var shots = Player.mybullets.FindAll(b => b.reflecting);
            foreach (Boss b in Bosses)
            {
                shots.AddRange(b.BossBullets);
                shots.AddRange(b.icebullets);
            }
            shots.AddRange(EndBoss.BossBullets);
            shots.AddRange(EndBoss.specBullet1);
            shots.AddRange(EndBoss.specBullet2);
            return shots;
        }

        /// <summary>Whether the ship at x is clear of every shot less than 120 px above it.</summary>
        bool Clear(List<Bullet> shots, float x) => !shots.Exists(b => b.bounds.Bottom > Player.position.Y - 120
            && b.bounds.Top < Player.position.Y + Player.sprite.Height && b.bounds.Right > x - 4 && b.bounds.Left < x + Player.sprite.Width + 4);

        /// <summary>Where a sweet spot moving accel px a frame will be when a shot fired now reaches it.</summary>
        public static float Lead(Rectangle sweetSpot, float accel) => sweetSpot.Center.X + accel * (535 - sweetSpot.Bottom) / 10;

        /// <summary>
        /// Steers the ship under the nearest falling alien in reach (or a boss's sweet spot) and
        /// taps A while lined up (unless told not to shoot), until the given condition holds.
        /// </summary>
        public IEnumerable<object> Fight(Func<bool> done, int frames, string what, bool shoot = true)
        {
            bool fire = false;
            for (int i = 0; !done(); i++)
            {
                if (i >= frames)
                    throw new Exception("timed out fighting for " + what);
                float gun = Gun + 3;
                float target = float.NaN;
                foreach (Enemy e in Enemies)
                {
                    float x = e.position.X + e.sprite.Width / 2f;
                    if (!e.isGrounded && e.position.Y > -40 && !(Math.Abs(x - gun) >= Math.Abs(target - gun)))
                        target = x;
                }
                foreach (Boss b in Bosses)
                    if (float.IsNaN(target) && b.bossTime && b.life > 0)
                        target = Lead(b.sweetSpot, Private<float>(b, "accel"));
                if (float.IsNaN(target) && EndBoss.bossTime && !EndBoss.phaseChange)
                    target = Lead(EndBoss.sweetSpot, Private<float>(EndBoss, "accel"));
                float off = float.IsNaN(target) ? 0 : target - gun;
                // Of this frame's moves (stay, left, right), the one nearest the target that keeps
                // the ship out from under the shots coming down on it; with none, away from them.
                List<Bullet> coming = Incoming();
                float step = Player.accel / 60f, move = float.NaN;
                foreach (float dx in new[] { 0, -step, step })
                    if (Clear(coming, Player.position.X + dx) && (float.IsNaN(move) || Math.Abs(off - dx) < Math.Abs(off - move)))
                        move = dx;
                if (float.IsNaN(move))
                    move = Player.position.X < 275 ? step : -step;
                Pad.Stick(move == 0 || Math.Abs(off) < 3 && Clear(coming, Player.position.X) ? 0 : Math.Sign(move));
                // A few shots at a time, and none into the final boss's force field, nor in phase 2
                // late in the 2 s between its rolls for the field, when a shot could meet a new one.
                fire = !fire && shoot && Math.Abs(off) < 15 && Player.mybullets.Count < 8 && !EndBoss.forceField
                    && !(EndBoss.phase == 2 && EndBoss.fireBullet % 2000 > 1300);
                Pad.Set(Btn.A, fire);
                yield return 1;
            }
            Pad.Stick(0);
            Pad.Set(Btn.A, false);
            yield return 1;
        }
    }
}
