// Stand-in for MonoGame's Android AndroidGameActivity, which DesktopGL lacks, and for the
// phone the game runs on: an 800x480 window is its screen, the mouse its touch screen and
// Escape its Back key.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Android.App.Activity
    {
        public Game game;
        public device device;

        // On Android the game's platform hands its view here. DesktopGL has none, so the phone
        // is attached to the game the activity has just made, before it runs.
        public override void SetContentView(Android.Views.View view)
        {
            game = (Game)typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ((GraphicsDeviceManager)game.Services.GetService(typeof(IGraphicsDeviceManager))).IsFullScreen = false;
            device = new device(game);
            game.Components.Add(device);
        }

        public override void Finish()
        {
            game.Exit();
        }
    }

    /// <summary>
    /// The phone's touch screen and Back key, fed once a frame on the game's thread, after the
    /// game has read its input: a mouse press, its moves and its release are one touch, and each
    /// press of Escape is one press of Back. Other threads hand in touches and calls by post.
    /// </summary>
    public class device : GameComponent
    {
        const int BUTTON_BACK = 4; // SDL_CONTROLLER_BUTTON_BACK, b4 of a virtual controller's mapping
        static MethodInfo add_event = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.NonPublic | BindingFlags.Static, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });
        ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        MouseState last_mouse;
        bool last_escape;
        int back_index;
        IntPtr back_key;
        int back_down;
        public long frames;

        public device(Game game) : base(game) { }

        // The game reads GamePad's Back from an SDL game controller: the Back key is a virtual one.
        public override void Initialize()
        {
            back_index = SDL_JoystickAttachVirtual(1, 6, 15, 0);
            back_key = SDL_JoystickOpen(back_index);
            Game.Exiting += (sender, args) => { SDL_JoystickClose(back_key); SDL_JoystickDetachVirtual(back_index); };
            base.Initialize();
        }

        public override void Update(GameTime game_time)
        {
            if (back_down == 1) set_back(0);
            if (Game.IsActive)
            {
                MouseState m = Mouse.GetState();
                Vector2 at = new Vector2(m.X, m.Y);
                if (m.LeftButton == ButtonState.Pressed && last_mouse.LeftButton == ButtonState.Released) touch(TouchLocationState.Pressed, at);
                else if (m.LeftButton == ButtonState.Pressed && m.Position != last_mouse.Position) touch(TouchLocationState.Moved, at);
                else if (m.LeftButton == ButtonState.Released && last_mouse.LeftButton == ButtonState.Pressed) touch(TouchLocationState.Released, at);
                last_mouse = m;
                bool escape = Keyboard.GetState().IsKeyDown(Keys.Escape);
                if (escape && !last_escape) back();
                last_escape = escape;
            }
            // Only the calls posted before this frame: one posted while they run waits a frame.
            Action a;
            for (int n = posted.Count; n > 0 && posted.TryDequeue(out a); n--) a();
            frames++;
        }

        /// <summary>A touch at a point of the window.</summary>
        public void touch(TouchLocationState state, Vector2 at)
        {
            add_event.Invoke(null, new object[] { 1, state, at });
        }

        /// <summary>Back reads pressed for the game's next frame only.</summary>
        public void back()
        {
            set_back(1);
        }

        void set_back(int down)
        {
            SDL_JoystickSetVirtualButton(back_key, BUTTON_BACK, (byte)down);
            SDL_JoystickUpdate();
            back_down = down;
        }

        /// <summary>Runs a call on the game's thread at the end of its next frame.</summary>
        public void post(Action a)
        {
            posted.Enqueue(a);
        }

        [DllImport("libSDL2-2.0.so.0")] static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
        [DllImport("libSDL2-2.0.so.0")] static extern IntPtr SDL_JoystickOpen(int device_index);
        [DllImport("libSDL2-2.0.so.0")] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport("libSDL2-2.0.so.0")] static extern int SDL_JoystickDetachVirtual(int device_index);
        [DllImport("libSDL2-2.0.so.0")] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport("libSDL2-2.0.so.0")] static extern void SDL_JoystickUpdate();
    }
}
