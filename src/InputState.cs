/*
 * Turns keyboard and gamepad polling into menu and pause actions. Update must run once per frame
 * before any property is read: it shifts the current states into the last-state arrays and then
 * polls fresh ones. The Menu and PauseGame properties use IsNewKeyPress and IsNewButtonPress,
 * which are true only on the frame a control goes from up to down. The Hold properties use
 * IsKeyDown and IsButtonDown, which stay true for as long as the control is down. Keyboard checks
 * read only slot 0, while button checks scan all four pads.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Old_Space
{
    /// <summary>
    /// Reads the keyboard and gamepads once a frame, keeping this frame's and the last
    /// frame's states so that new presses can be told from held ones. Every menu action
    /// answers to the keyboard and to any of the four gamepads.
    /// </summary>
    class InputState
    {
        #region Fields

        /// <summary>
        /// One slot for each PlayerIndex value, since Update casts the loop index to PlayerIndex.
        /// </summary>
        public const int MaxInputs = 4;

        public readonly KeyboardState[] CurrentKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] CurrentGamePadStates = new GamePadState[MaxInputs];

        public readonly KeyboardState[] LastKeyboardStates = new KeyboardState[MaxInputs];
        public readonly GamePadState[] LastGamePadStates = new GamePadState[MaxInputs];

        #endregion

        #region Properties

        public bool MenuUp
        {
            get
            {
                // A thumbstick pushed far enough in a direction reports that direction's button as
                // down, so a stick flick works like a D-pad tap.
                return IsNewKeyPress(Keys.Up) || IsNewButtonPress(Buttons.DPadUp) ||
                       IsNewButtonPress(Buttons.LeftThumbstickUp);
            }
        }

        public bool MenuDown
        {
            get
            {
                return IsNewKeyPress(Keys.Down) || IsNewButtonPress(Buttons.DPadDown) ||
                       IsNewButtonPress(Buttons.LeftThumbstickDown);
            }
        }

        public bool MenuLeft
        {
            get
            {
                return IsNewKeyPress(Keys.Left) || IsNewButtonPress(Buttons.DPadLeft) ||
                       IsNewButtonPress(Buttons.LeftThumbstickLeft);
            }
        }

        public bool MenuRight
        {
            get
            {
                return IsNewKeyPress(Keys.Right) || IsNewButtonPress(Buttons.DPadRight) ||
                       IsNewButtonPress(Buttons.LeftThumbstickRight);
            }
        }

        /// <summary>
        /// True on every frame that left is held, not only the first.
        /// </summary>
        public bool MenuLeftHold
        {
            get
            {
                return IsKeyDown(Keys.Left) || IsButtonDown(Buttons.DPadLeft) ||
                       IsButtonDown(Buttons.LeftThumbstickLeft);
            }
        }

        public bool MenuRightHold
        {
            get
            {
                return IsKeyDown(Keys.Right) || IsButtonDown(Buttons.DPadRight) ||
                       IsButtonDown(Buttons.LeftThumbstickRight);
            }
        }

        public bool MenuSelect
        {
            get
            {
                return IsNewKeyPress(Keys.Enter) || IsNewKeyPress(Keys.Space) ||
                       IsNewButtonPress(Buttons.A) || IsNewButtonPress(Buttons.Start);
            }
        }

        public bool MenuCancel
        {
            get
            {
                return IsNewKeyPress(Keys.Escape) || IsNewButtonPress(Buttons.B) ||
                       IsNewButtonPress(Buttons.Back);
            }
        }

        /// <summary>
        /// Escape and Back also satisfy MenuCancel, and Start also satisfies MenuSelect, so one
        /// press can set both properties on the same frame.
        /// </summary>
        public bool PauseGame
        {
            get
            {
                return IsNewKeyPress(Keys.Escape) || IsNewButtonPress(Buttons.Back) ||
                       IsNewButtonPress(Buttons.Start);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the latest state of the keyboard and gamepads.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                // Copying before polling is what lets new presses be detected; doing it the other
                // way round would leave last equal to current, and no press would ever count as
                // new. On the first call the last states are defaults with nothing down, so
                // anything already held reads as a new press.
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                // The keyboard is polled into every slot, but the key checks only ever read slot
                // 0.
                CurrentKeyboardStates[i] = Keyboard.GetState();
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        /// <summary>
        /// Whether a key went down this frame.
        /// </summary>
        public bool IsNewKeyPress(Keys key)
        {
            return CurrentKeyboardStates[0].IsKeyDown(key) && LastKeyboardStates[0].IsKeyUp(key);
        }

        /// <summary>
        /// Whether a button went down this frame on any gamepad.
        /// </summary>
        public bool IsNewButtonPress(Buttons button)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                // One pad going from up to down is enough. For example, if pad 2 presses A this
                // frame while pad 0 keeps holding it, the result is still true.
                if (CurrentGamePadStates[i].IsButtonDown(button) && LastGamePadStates[i].IsButtonUp(button))
                    return true;
            }
            return false;
        }

        bool IsKeyDown(Keys key)
        {
            return CurrentKeyboardStates[0].IsKeyDown(key);
        }

        bool IsButtonDown(Buttons button)
        {
            for (int i = 0; i < MaxInputs; i++)
            {
                if (CurrentGamePadStates[i].IsButtonDown(button))
                    return true;
            }
            return false;
        }

        #endregion
    }
}
