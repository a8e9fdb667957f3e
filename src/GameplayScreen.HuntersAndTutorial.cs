/*
 * Prepares the eight spice-hunter enemies and steps through the tutorial dialogue.
 * EnableSpiceHunterShips reads SpiceHuntersCount to decide how many entries of
 * GameGlobals.spicehunters take part. It revives those, marks the rest destroyed, and then derives
 * every hunter's hull, shields, damage, skills and speed from the current values of players[0], so
 * it must run after the player's ship has its stats. ShowNextTutorialMessage shows
 * GameGlobals.TutorialText[TutorialIndex] in a DialogueScreen voiced by the player's faction
 * leader and advances the index. Either cancelling that dialogue or running out of text clears
 * ShowTutorial, which ends the sequence.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Old_Space
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    partial class GameplayScreen : GameScreen
    {
        /// <summary>
        /// Picks the hunter wave by SpiceHuntersCount: 0 enables one hunter, 1 enables three, 2
        /// enables five, and any other value (3 or more, or negative) enables all eight. Enabled
        /// hunters get the player's HullMax and ShieldsMax plus 30 and shotDamage plus 12. For
        /// example, a player with HullMax 100 and shotDamage 10 meets hunters with 130 hull and 22
        /// damage. The array needs at least eight entries, because every path writes indices 0 to
        /// 7.
        /// </summary>
        private void EnableSpiceHunterShips()
        {
            
            if (GameGlobals.SpiceHuntersCount == 0)
            {
                GameGlobals.spicehunters[0].ship.IsDestroyed = false;
                // Values are read from players[0] at call time, so later player upgrades only
                // reach the hunters when this method runs again.
                GameGlobals.spicehunters[0].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[0].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[0].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;

                // Hunters outside this wave are flagged destroyed rather than removed, so the
                // array keeps all eight slots and the loop below can still write indices 0 to 7.
                GameGlobals.spicehunters[1].ship.IsDestroyed = true;
                GameGlobals.spicehunters[2].ship.IsDestroyed = true;
                GameGlobals.spicehunters[3].ship.IsDestroyed = true;
                GameGlobals.spicehunters[4].ship.IsDestroyed = true;
                GameGlobals.spicehunters[5].ship.IsDestroyed = true;
                GameGlobals.spicehunters[6].ship.IsDestroyed = true;
                GameGlobals.spicehunters[7].ship.IsDestroyed = true;
            }
            else if (GameGlobals.SpiceHuntersCount == 1)
            {
                // Count 1 enables hunters 0 to 2 with the same +30 hull, +30 shields and +12
                // damage as the single-hunter wave.
                GameGlobals.spicehunters[0].ship.IsDestroyed = false;
                GameGlobals.spicehunters[0].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[0].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[0].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[0].ship.Speed = (.11f);
                GameGlobals.spicehunters[1].ship.IsDestroyed = false;
                GameGlobals.spicehunters[1].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[1].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[1].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[1].ship.Speed = (.11f);

                GameGlobals.spicehunters[2].ship.IsDestroyed = false;
                GameGlobals.spicehunters[2].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[2].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[2].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[2].ship.Speed = (.11f);

                GameGlobals.spicehunters[3].ship.IsDestroyed = true;
                GameGlobals.spicehunters[4].ship.IsDestroyed = true;
                GameGlobals.spicehunters[5].ship.IsDestroyed = true;
                GameGlobals.spicehunters[6].ship.IsDestroyed = true;
                GameGlobals.spicehunters[7].ship.IsDestroyed = true;
            }
            else if (GameGlobals.SpiceHuntersCount == 2)
            {
                // Count 2 enables hunters 0 to 4, while 5 to 7 stay flagged destroyed.
                GameGlobals.spicehunters[0].ship.IsDestroyed = false;
                GameGlobals.spicehunters[0].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[0].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[0].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[0].ship.Speed = (0.099999994f);

                GameGlobals.spicehunters[1].ship.IsDestroyed = false;
                GameGlobals.spicehunters[1].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[1].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[1].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[1].ship.Speed = (0.099999994f);

                GameGlobals.spicehunters[2].ship.IsDestroyed = false;
                GameGlobals.spicehunters[2].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[2].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[2].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[2].ship.Speed = (0.099999994f);

                GameGlobals.spicehunters[3].ship.IsDestroyed = false;
                GameGlobals.spicehunters[3].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[3].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[3].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[3].ship.Speed = (0.099999994f);

                GameGlobals.spicehunters[4].ship.IsDestroyed = false;
                GameGlobals.spicehunters[4].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[4].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[4].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[4].ship.Speed = (0.099999994f);

                GameGlobals.spicehunters[5].ship.IsDestroyed = true;
                GameGlobals.spicehunters[6].ship.IsDestroyed = true;
                GameGlobals.spicehunters[7].ship.IsDestroyed = true;
            }
            else
            {
                // Any count other than 0, 1 or 2 lands here and enables all eight hunters.
                GameGlobals.spicehunters[0].ship.IsDestroyed = false;
                GameGlobals.spicehunters[0].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[0].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[0].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[0].ship.Speed = (0.089999996f);

                GameGlobals.spicehunters[1].ship.IsDestroyed = false;
                GameGlobals.spicehunters[1].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[1].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[1].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[1].ship.Speed = (0.089999996f);

                GameGlobals.spicehunters[2].ship.IsDestroyed = false;
                GameGlobals.spicehunters[2].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[2].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[2].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[2].ship.Speed = (0.089999996f);

                GameGlobals.spicehunters[3].ship.IsDestroyed = false;
                GameGlobals.spicehunters[3].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[3].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[3].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[3].ship.Speed = (0.089999996f);

                GameGlobals.spicehunters[4].ship.IsDestroyed = false;
                GameGlobals.spicehunters[4].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[4].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[4].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[4].ship.Speed = (0.089999996f);

                GameGlobals.spicehunters[5].ship.IsDestroyed = false;
                GameGlobals.spicehunters[5].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[5].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[5].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[5].ship.Speed = (0.089999996f);

                GameGlobals.spicehunters[6].ship.IsDestroyed = false;
                GameGlobals.spicehunters[6].ship.HullMax = GameGlobals.players[0].ship.HullMax + 30;
                GameGlobals.spicehunters[6].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 30;
                GameGlobals.spicehunters[6].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 12;
                GameGlobals.spicehunters[6].ship.Speed = (0.089999996f);

                // Index 7 is the strongest hunter, with +40 hull and shields and +24 damage over
                // the player instead of +30 and +12. With player HullMax 100 and shotDamage 10, it
                // gets 140 hull and 34 damage.
                GameGlobals.spicehunters[7].ship.IsDestroyed = false;
                GameGlobals.spicehunters[7].ship.HullMax = GameGlobals.players[0].ship.HullMax + 40;
                GameGlobals.spicehunters[7].ship.ShieldsMax = GameGlobals.players[0].ship.ShieldsMax + 40;
                GameGlobals.spicehunters[7].ship.shotDamage = GameGlobals.players[0].ship.shotDamage + 24;
                GameGlobals.spicehunters[7].ship.Speed = (0.089999996f);
            }

            // The loop stops before index 7, which gets larger skill bonuses below. Skills and
            // speed are written for all seven slots whether or not that hunter is enabled in this
            // wave. Speed here replaces any speed set in the branches above, so a player speed of
            // 0.12 leaves each of these hunters at 0.11.
            for (int i = 0; i < 7; i++)
            {
                GameGlobals.spicehunters[i].Attack = GameGlobals.players[0].Attack + 1;
                GameGlobals.spicehunters[i].Maneuverability = GameGlobals.players[0].Maneuverability + 1;
                GameGlobals.spicehunters[i].Resistance = GameGlobals.players[0].Resistance + 1;
                GameGlobals.spicehunters[i].Smarts = GameGlobals.players[0].Smarts + 1;
                GameGlobals.spicehunters[i].Technique = GameGlobals.players[0].Technique + 1;
                GameGlobals.spicehunters[i].ship.Speed = GameGlobals.players[0].ship.Speed - (.01f); //slightly slower
            }

                // Hunter 7 gets +4 on each skill instead of +1, so player Attack 5 gives it 9. Its
                // speed follows the same player-minus-0.01 rule as the others.
                GameGlobals.spicehunters[7].Attack = GameGlobals.players[0].Attack + 4;
                GameGlobals.spicehunters[7].Maneuverability = GameGlobals.players[0].Maneuverability + 4;
                GameGlobals.spicehunters[7].Resistance = GameGlobals.players[0].Resistance + 4;
                GameGlobals.spicehunters[7].Smarts = GameGlobals.players[0].Smarts + 4;
                GameGlobals.spicehunters[7].Technique = GameGlobals.players[0].Technique + 4;
                GameGlobals.spicehunters[7].ship.Speed = GameGlobals.players[0].ship.Speed - (.01f);
            
        }

        /// <summary>
        /// Shows the next tutorial line if one is left, and otherwise turns the tutorial off.
        /// TutorialIndex is advanced before the dialogue is pushed, so each call consumes exactly
        /// one entry. After the last entry has been shown, the next call finds TutorialIndex equal
        /// to TutorialText.Length and clears ShowTutorial.
        /// </summary>
        private void ShowNextTutorialMessage()
        {
            if (GameGlobals.TutorialIndex < GameGlobals.TutorialText.Length)
            {
                // The speaker name and portrait come from the player's faction leader. npcName and
                // texLeader are screen fields, so a faction value that matches no case leaves them
                // at whatever the previous call set.
                switch (GameGlobals.players[0].playerFaction)
                {
                    case GameEnums.FactionType.Cyprus:
                        npcName = "x " + GameGlobals.npcCyprusLeaderName + " x";
                        texLeader = GameGlobals.texCyprusLeader;
                        break;
                    case GameEnums.FactionType.Denali:
                        npcName = "x " + GameGlobals.npcDenaliLeaderName + " x";
                        texLeader = GameGlobals.texDenaliLeader;
                        break;
                    case GameEnums.FactionType.Fiji:
                        npcName = "x " + GameGlobals.npcFijiLeaderName + " x";
                        texLeader = GameGlobals.texFijiLeader;
                        break;
                    case GameEnums.FactionType.Matterhorn:
                        npcName = "x " + GameGlobals.npcMatterhornLeaderName + " x";
                        texLeader = GameGlobals.texMatterhornLeader;
                        break;
                }

                DialogueScreen scrTutorial = new DialogueScreen(
                    npcName,
                    GameGlobals.players[0].playerFactionColor,
                    texLeader,
                    GameGlobals.TutorialText[GameGlobals.TutorialIndex],
                    "OK","I don't need anymore Help");
                // The Accepted handler leaves ShowTutorial set, so the tutorial goes on the next
                // time ShowNextTutorialMessage is called. The Cancelled handler clears it.
                scrTutorial.Accepted += scrTutorial_Accepted;
                scrTutorial.Cancelled += scrTutorial_Cancelled;
                GameGlobals.TutorialIndex++;
                ScreenManager.AddScreen(scrTutorial);
            }
            else
            {
                GameGlobals.ShowTutorial = false;
            }
        }

        /// <summary>
        /// Accepting needs no action, because TutorialIndex has already moved on and ShowTutorial
        /// stays true.
        /// </summary>
        void scrTutorial_Accepted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Cancelling opts out of every remaining tutorial line by clearing ShowTutorial.
        /// TutorialIndex is left where it is.
        /// </summary>
        void scrTutorial_Cancelled(object sender, EventArgs e)
        {

            GameGlobals.ShowTutorial = false;
        }
    }
}
