/*
 * Menu where the player picks a difficulty before play starts. Each choice stores the difficulty
 * in GameGlobals, sets the first player's lives (6, 3 or 1) and loads a new GameplayScreen through
 * LoadingScreen. Back leaves through the same OnCancel path as the cancel button. HandleInput
 * records which gamepad pressed Start or A as the controlling player, then passes the input to the
 * base menu handling.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;

namespace Old_Space
{
    class DifficultyScreen : MenuScreen
    {
        /// <summary>
        /// Entries are added in display order, with Back last. The lives shown in each label must
        /// match the values set in the matching handler.
        /// </summary>
        public DifficultyScreen() : base("difficulty")
        {
            MenuEntry easyMenuEntry = new MenuEntry("Easy (6 Lives)");
            MenuEntry mediumMenuEntry = new MenuEntry("Medium (3 Lives)");
            MenuEntry hardMenuEntry = new MenuEntry("Hard (1 Life)");
            MenuEntry returnMenuEntry = new MenuEntry("Back");

            returnMenuEntry.Selected += OnCancel;
            easyMenuEntry.Selected += easyMenuEntry_Selected;
            mediumMenuEntry.Selected += mediumMenuEntry_Selected;
            hardMenuEntry.Selected += hardMenuEntry_Selected;

            MenuEntries.Add(easyMenuEntry);
            MenuEntries.Add(mediumMenuEntry);
            MenuEntries.Add(hardMenuEntry);
            MenuEntries.Add(returnMenuEntry);
        }

        /// <summary>
        /// Hard writes the difficulty and the life count before loading, so the new gameplay screen
        /// sees both already set.
        /// </summary>
        void hardMenuEntry_Selected(object sender, EventArgs e)
        {
            GameGlobals.gameDifficulty = GameEnums.GameDifficulty.Hard;
            GameGlobals.players[0].NumberOfLives = 1;
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());
        }

        void mediumMenuEntry_Selected(object sender, EventArgs e)
        {
            GameGlobals.gameDifficulty = GameEnums.GameDifficulty.Medium;
            GameGlobals.players[0].NumberOfLives = 3;
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());
        }

        void easyMenuEntry_Selected(object sender, EventArgs e)
        {
            GameGlobals.gameDifficulty = GameEnums.GameDifficulty.Easy;
            GameGlobals.players[0].NumberOfLives = 6;
            LoadingScreen.Load(ScreenManager, true, new GameplayScreen());
        }

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Detect any button presses from either controller.
            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                // Only connected pads are checked. Because of the break, the lowest-numbered pad
                // wins if two press in the same frame.
                if (input.CurrentGamePadStates[i].IsConnected)
                {
                    // A button counts only on the frame it goes from up to down, so holding Start
                    // or A does not retrigger.
                    if ((input.CurrentGamePadStates[i].IsButtonDown(Buttons.Start) && input.LastGamePadStates[i].IsButtonUp(Buttons.Start))
                        || (input.CurrentGamePadStates[i].IsButtonDown(Buttons.A) && input.LastGamePadStates[i].IsButtonUp(Buttons.A)))
                    {
                        GameGlobals.controllingPlayer = (PlayerIndex)i;
                        break;
                    }
                }
            }
            base.HandleInput(input);
        }

        public override void Draw(GameTime gameTime)
        {
            // Dims the screens beneath to two thirds of the transition alpha. At full alpha, 255
            // gives 170.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            base.Draw(gameTime);
        }

    }
}
