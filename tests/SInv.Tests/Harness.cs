using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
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

        readonly IntPtr handle;

        public Pad()
        {
            var desc = new Desc { version = 1, type = 1, naxes = 6, nbuttons = 15, buttonMask = 0x7FFF, axisMask = 0x3F };
            int index = SDL_JoystickAttachVirtualEx(ref desc);
            Assert.True(index >= 0, "virtual pad not attached");
            handle = SDL_JoystickOpen(index);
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

        public void RightTrigger(bool down)
        {
            SDL_JoystickSetVirtualAxis(handle, 5, (short)(down ? 32767 : 0));
            SDL_JoystickUpdate();
        }
    }

    /// <summary>
    /// Runs a new Game1 as Program.Main does, with a component that plays a script once per
    /// Update, after the game's own logic. A script yields a frame count to wait, or another
    /// script to run first.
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

        public static void Play(Func<Run, IEnumerable<object>> script)
        {
            Run run = null;
            try
            {
                using (Game1 game = new Game1())
                {
                    run = new Run(game, script);
                    game.Components.Add(run);
                    game.Run();
                }
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
            if (run.error != null)
                throw new Exception("script failed", run.error);
            Assert.Empty(run.scripts);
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
                error = e;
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
            Frame = frame;
            grab = false;
        }

        // The game's own parts, as Game1 joins them.
        public T Field<T>(string name) => (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(G);
        public void SetField(string name, object value) => typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(G, value);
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

        /// <summary>Counts pixels of one colour inside a screen rectangle of the last grab.</summary>
        public int Count(Rectangle area, Color colour)
        {
            int n = 0;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (Pixel(x, y) == colour)
                        n++;
            return n;
        }

        /// <summary>From the title screen, Start on this pad, then A on Start: the level opens.</summary>
        public IEnumerable<object> StartLevel(int difficulty = 1)
        {
            yield return Until(() => Screens != null, 120, "the title screen");
            yield return Tap(Btn.Start);
            Screens.difficulty = difficulty;
            yield return Tap(Btn.A);
            yield return Until(() => InPlay, 300, "the level to open");
        }

        /// <summary>
        /// Steers the ship under the lowest falling alien (or the bosses' sweet spot) and taps A
        /// when lined up, until the given condition holds.
        /// </summary>
        public IEnumerable<object> Fight(Func<bool> done, int frames, string what)
        {
            bool fire = false;
            for (int i = 0; !done(); i++)
            {
                if (i >= frames)
                    throw new Exception("timed out fighting for " + what);
                float target = -1;
                Enemy low = null;
                foreach (Enemy e in Enemies)
                    if (!e.isGrounded && e.position.Y > -20 && (low == null || e.position.Y > low.position.Y))
                        low = e;
                if (low != null)
                    target = low.position.X + low.sprite.Width / 2f;
                else if (Bosses.Count > 0 && Bosses[0].bossTime)
                    target = Bosses[0].sweetSpot.Center.X;
                else if (EndBoss.bossTime && !EndBoss.phaseChange)
                    target = EndBoss.sweetSpot.Center.X;
                float gun = Player.position.X + Player.sprite.Width / 2f + G.Content.Load<Texture2D>("Bullets\\playerBullet").Width / 2f;
                float off = target < 0 ? 0 : target - gun;
                Pad.Stick(Math.Abs(off) < 4 ? 0 : Math.Sign(off));
                fire = !fire && target >= 0 && Math.Abs(off) < 12;
                Pad.Set(Btn.A, fire);
                yield return 1;
            }
            Pad.Stick(0);
            Pad.Set(Btn.A, false);
        }
    }
}
