/*
 * Builds the ship catalogue for the four factions and places the spice hunter ships on their
 * routes. CreateShipLists appends eight ships to each of lstCyprusShips, lstDenaliShips,
 * lstFijiShips and lstMatterhornShips. Each ship's list index is its tier from 0 to 7: speed falls
 * with tier, hull and shields rise by 10 per tier, and the laser model steps from small to medium
 * to large. Damage and refire delay come from GameGlobals arrays at the same index. The factions
 * share one stat table and differ only in model path and shot color.
 * SetUpSpiceHunterStartingPositions gives spicehunters 0 to 7 a start Position and a
 * targetposition, mostly on horizontal lanes 60 units apart.
 */
#region Using Statements
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
#endregion using Statements

namespace Old_Space
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    internal partial class GameplayScreen : GameScreen
    {
        #region Initialization
        
        /// <summary>
        /// Fills the four faction lists with eight configured ships each. It reads content,
        /// particles and the three laser models, so those must already hold their intended values
        /// when this runs. The lists are only appended to here, never cleared, so each call adds
        /// eight more ships per faction to whatever the lists already hold.
        /// </summary>
        private void CreateShipLists()
        {
            #region Cyprus
            // Tier 0 of Cyprus. Every ship in this method is built at the origin, and none gets
            // any other position here. The constructor takes a model asset path, an empty string
            // and the shared particles object.
            Ship ciShip = new Ship(new Vector3(0, 0, 0), "Models/Cyprus/flinger", "", particles);
            // The model content is loaded right after construction, before any stat is assigned.
            // Every ship below repeats this construct, load, configure, add order.
            ciShip.LoadContent(content);
            // Tier 0 takes the fastest speed constant. Down the tiers it goes ExtremelyFast,
            // SuperFast, VeryFast, Fast, MediumFast, Medium, Slow, VerySlow, so the toughest ship
            // is the slowest.
            ciShip.Speed = GameGlobals.speedExtremelyFast;
            // Tiers 0 to 2 fire the small laser's CrosswalkModel, tiers 3 to 5 the medium one and
            // tiers 6 to 7 the large one, in every faction.
            ciShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            // Color.ToVector3 turns the faction color into red, green and blue components in the
            // range 0 to 1. That Vector3 form is what shotColor stores.
            ciShip.shotColor = GameGlobals.colorCyprus.ToVector3();
            // The damage index always equals the tier. This method reads indexes 0 to 7 of both
            // ShotDamage and ShotRefireDelay, so each array needs at least eight entries.
            ciShip.shotDamage = GameGlobals.ShotDamage[0];
            // Hull and shield maximums both equal 10 × (tier + 1). Tier 0 gets 10 and tier 7 gets
            // 80.
            ciShip.HullMax = 10;
            ciShip.ShieldsMax = 10;
            ciShip.RefireDelay = GameGlobals.ShotRefireDelay[0];
            // Being the first ship added, this one sits at index 0 of lstCyprusShips, matching its
            // tier.
            lstCyprusShips.Add(ciShip);

            // Reusing the local variable does not disturb the list entry just added, because the
            // list keeps its own reference to the earlier ship. Tier 1 gives 10 × 2 = 20 hull and
            // shields.
            ciShip = new Ship(new Vector3(0, 0, 0), "Models/Cyprus/frawk", "", particles);
            ciShip.LoadContent(content);
            ciShip.Speed = GameGlobals.speedSuperFast;
            ciShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            ciShip.shotColor = GameGlobals.colorCyprus.ToVector3();
            ciShip.shotDamage = GameGlobals.ShotDamage[1];
            ciShip.HullMax = 20;
            ciShip.ShieldsMax = 20;
            ciShip.RefireDelay = GameGlobals.ShotRefireDelay[1];
            lstCyprusShips.Add(ciShip);

            // Tier 2 is the last tier with the small laser. It gets 30 hull and shields.
            ciShip = new Ship(new Vector3(0, 0, 0), "Models/Cyprus/agem", "", particles);
            ciShip.LoadContent(content);
            ciShip.Speed = GameGlobals.speedVeryFast;
            ciShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            ciShip.shotColor = GameGlobals.colorCyprus.ToVector3();
            ciShip.shotDamage = GameGlobals.ShotDamage[2];
            ciShip.HullMax = 30;
            ciShip.ShieldsMax = 30;
            ciShip.RefireDelay = GameGlobals.ShotRefireDelay[2];
            lstCyprusShips.Add(ciShip);

            // Tier 3 is the first with the medium laser and the speedFast constant. It gets 40
            // hull and shields.
            ciShip = new Ship(new Vector3(0, 0, 0), "Models/Cyprus/melog", "", particles);
            ciShip.LoadContent(content);
            ciShip.Speed = GameGlobals.speedFast;
            ciShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            ciShip.shotColor = GameGlobals.colorCyprus.ToVector3();
            ciShip.shotDamage = GameGlobals.ShotDamage[3];
            ciShip.HullMax = 40;
            ciShip.ShieldsMax = 40;
            ciShip.RefireDelay = GameGlobals.ShotRefireDelay[3];
            lstCyprusShips.Add(ciShip);

            // Tier 4 uses speedMediumFast, with damage and refire delay from index 4.
            ciShip = new Ship(new Vector3(0, 0, 0), "Models/Cyprus/nieg", "", particles);
            ciShip.LoadContent(content);
            ciShip.Speed = GameGlobals.speedMediumFast;
            ciShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            ciShip.shotColor = GameGlobals.colorCyprus.ToVector3();
            ciShip.shotDamage = GameGlobals.ShotDamage[4];
            ciShip.HullMax = 50;
            ciShip.ShieldsMax = 50;
            ciShip.RefireDelay = GameGlobals.ShotRefireDelay[4];
            lstCyprusShips.Add(ciShip);

            // Tier 5 is the last medium-laser tier, with 60 hull and shields.
            ciShip = new Ship(new Vector3(0, 0, 0), "Models/Cyprus/agan", "", particles);
            ciShip.LoadContent(content);
            ciShip.Speed = GameGlobals.speedMedium;
            ciShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            ciShip.shotColor = GameGlobals.colorCyprus.ToVector3();
            ciShip.shotDamage = GameGlobals.ShotDamage[5];
            ciShip.HullMax = 60;
            ciShip.ShieldsMax = 60;
            ciShip.RefireDelay = GameGlobals.ShotRefireDelay[5];
            lstCyprusShips.Add(ciShip);

            // Tier 6 switches to the large laser and speedSlow, with 70 hull and shields.
            ciShip = new Ship(new Vector3(0, 0, 0), "Models/Cyprus/natit", "", particles);
            ciShip.LoadContent(content);
            ciShip.Speed = GameGlobals.speedSlow;
            ciShip.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
            ciShip.shotColor = GameGlobals.colorCyprus.ToVector3();
            ciShip.shotDamage = GameGlobals.ShotDamage[6];
            ciShip.HullMax = 70;
            ciShip.ShieldsMax = 70;
            ciShip.RefireDelay = GameGlobals.ShotRefireDelay[6];
            lstCyprusShips.Add(ciShip);

            // Tier 7 is the final Cyprus ship, at index 7, with the slowest speed and 80 hull and
            // shields.
            ciShip = new Ship(new Vector3(0, 0, 0), "Models/Cyprus/nogardmelog", "", particles);
            ciShip.LoadContent(content);
            ciShip.Speed = GameGlobals.speedVerySlow;
            ciShip.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
            ciShip.shotColor = GameGlobals.colorCyprus.ToVector3();
            ciShip.shotDamage = GameGlobals.ShotDamage[7];
            ciShip.HullMax = 80;
            ciShip.ShieldsMax = 80;
            ciShip.RefireDelay = GameGlobals.ShotRefireDelay[7];
            lstCyprusShips.Add(ciShip);
            #endregion Cyprus

            #region Denali
            // The Denali block uses the same stat table as Cyprus. Only the model folder and
            // colorDenali differ. Model ship_1 through ship_8 map to tiers 0 through 7.
            Ship dShip = new Ship(new Vector3(0, 0, 0), "Models/Denali/ship_1", "", particles);
            dShip.LoadContent(content);
            dShip.Speed = GameGlobals.speedExtremelyFast;
            dShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            dShip.shotColor = GameGlobals.colorDenali.ToVector3();
            dShip.shotDamage = GameGlobals.ShotDamage[0];
            dShip.HullMax = 10;
            dShip.ShieldsMax = 10;
            dShip.RefireDelay = GameGlobals.ShotRefireDelay[0];
            lstDenaliShips.Add(dShip);

            // Tier 1: speedSuperFast, small laser, 20 hull and shields, damage and refire delay
            // from index 1.
            dShip = new Ship(new Vector3(0, 0, 0), "Models/Denali/ship_2", "", particles);
            dShip.LoadContent(content);
            dShip.Speed = GameGlobals.speedSuperFast;
            dShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            dShip.shotColor = GameGlobals.colorDenali.ToVector3();
            dShip.shotDamage = GameGlobals.ShotDamage[1];
            dShip.HullMax = 20;
            dShip.ShieldsMax = 20;
            dShip.RefireDelay = GameGlobals.ShotRefireDelay[1];
            lstDenaliShips.Add(dShip);

            dShip = new Ship(new Vector3(0, 0, 0), "Models/Denali/ship_3", "", particles);
            dShip.LoadContent(content);
            dShip.Speed = GameGlobals.speedVeryFast;
            dShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            dShip.shotColor = GameGlobals.colorDenali.ToVector3();
            dShip.shotDamage = GameGlobals.ShotDamage[2];
            dShip.HullMax = 30;
            dShip.ShieldsMax = 30;
            dShip.RefireDelay = GameGlobals.ShotRefireDelay[2];
            lstDenaliShips.Add(dShip);

            // Tier 3 is Denali's first medium-laser ship.
            dShip = new Ship(new Vector3(0, 0, 0), "Models/Denali/ship_4", "", particles);
            dShip.LoadContent(content);
            dShip.Speed = GameGlobals.speedFast;
            dShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            dShip.shotColor = GameGlobals.colorDenali.ToVector3();
            dShip.shotDamage = GameGlobals.ShotDamage[3];
            dShip.HullMax = 40;
            dShip.ShieldsMax = 40;
            dShip.RefireDelay = GameGlobals.ShotRefireDelay[3];
            lstDenaliShips.Add(dShip);

            dShip = new Ship(new Vector3(0, 0, 0), "Models/Denali/ship_5", "", particles);
            dShip.LoadContent(content);
            dShip.Speed = GameGlobals.speedMediumFast;
            dShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            dShip.shotColor = GameGlobals.colorDenali.ToVector3();
            dShip.shotDamage = GameGlobals.ShotDamage[4];
            dShip.HullMax = 50;
            dShip.ShieldsMax = 50;
            dShip.RefireDelay = GameGlobals.ShotRefireDelay[4];
            lstDenaliShips.Add(dShip);

            dShip = new Ship(new Vector3(0, 0, 0), "Models/Denali/ship_6", "", particles);
            dShip.LoadContent(content);
            dShip.Speed = GameGlobals.speedMedium;
            dShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            dShip.shotColor = GameGlobals.colorDenali.ToVector3();
            dShip.shotDamage = GameGlobals.ShotDamage[5];
            dShip.HullMax = 60;
            dShip.ShieldsMax = 60;
            dShip.RefireDelay = GameGlobals.ShotRefireDelay[5];
            lstDenaliShips.Add(dShip);

            // Tier 6 is Denali's first large-laser ship.
            dShip = new Ship(new Vector3(0, 0, 0), "Models/Denali/ship_7", "", particles);
            dShip.LoadContent(content);
            dShip.Speed = GameGlobals.speedSlow;
            dShip.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
            dShip.shotColor = GameGlobals.colorDenali.ToVector3();
            dShip.shotDamage = GameGlobals.ShotDamage[6];
            dShip.HullMax = 70;
            dShip.ShieldsMax = 70;
            dShip.RefireDelay = GameGlobals.ShotRefireDelay[6];
            lstDenaliShips.Add(dShip);

            // The last Denali ship, at list index 7, with 80 hull and shields.
            dShip = new Ship(new Vector3(0, 0, 0), "Models/Denali/ship_8", "", particles);
            dShip.LoadContent(content);
            dShip.Speed = GameGlobals.speedVerySlow;
            dShip.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
            dShip.shotColor = GameGlobals.colorDenali.ToVector3();
            dShip.shotDamage = GameGlobals.ShotDamage[7];
            dShip.HullMax = 80;
            dShip.ShieldsMax = 80;
            dShip.RefireDelay = GameGlobals.ShotRefireDelay[7];
            lstDenaliShips.Add(dShip);
            #endregion Denali

            #region Fiji
            // The Fiji block follows the same stat table again, with its own model folder and
            // colorFiji. A stat change made to one faction block is not picked up by the others,
            // since each block sets its values directly.
            Ship fShip = new Ship(new Vector3(0, 0, 0), "Models/Fiji/ship_1", "", particles);
            fShip.LoadContent(content);
            fShip.Speed = GameGlobals.speedExtremelyFast;
            fShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            fShip.shotColor = GameGlobals.colorFiji.ToVector3();
            fShip.shotDamage = GameGlobals.ShotDamage[0];
            fShip.HullMax = 10;
            fShip.ShieldsMax = 10;
            fShip.RefireDelay = GameGlobals.ShotRefireDelay[0];
            lstFijiShips.Add(fShip);

            fShip = new Ship(new Vector3(0, 0, 0), "Models/Fiji/ship_2", "", particles);
            fShip.LoadContent(content);
            fShip.Speed = GameGlobals.speedSuperFast;
            fShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            fShip.shotColor = GameGlobals.colorFiji.ToVector3();
            fShip.shotDamage = GameGlobals.ShotDamage[1];
            fShip.HullMax = 20;
            fShip.ShieldsMax = 20;
            fShip.RefireDelay = GameGlobals.ShotRefireDelay[1];
            lstFijiShips.Add(fShip);

            fShip = new Ship(new Vector3(0, 0, 0), "Models/Fiji/ship_3", "", particles);
            fShip.LoadContent(content);
            fShip.Speed = GameGlobals.speedVeryFast;
            fShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            fShip.shotColor = GameGlobals.colorFiji.ToVector3();
            fShip.shotDamage = GameGlobals.ShotDamage[2];
            fShip.HullMax = 30;
            fShip.ShieldsMax = 30;
            fShip.RefireDelay = GameGlobals.ShotRefireDelay[2];
            lstFijiShips.Add(fShip);

            // Tier 3 is Fiji's switch point to the medium laser.
            fShip = new Ship(new Vector3(0, 0, 0), "Models/Fiji/ship_4", "", particles);
            fShip.LoadContent(content);
            fShip.Speed = GameGlobals.speedFast;
            fShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            fShip.shotColor = GameGlobals.colorFiji.ToVector3();
            fShip.shotDamage = GameGlobals.ShotDamage[3];
            fShip.HullMax = 40;
            fShip.ShieldsMax = 40;
            fShip.RefireDelay = GameGlobals.ShotRefireDelay[3];
            lstFijiShips.Add(fShip);

            fShip = new Ship(new Vector3(0, 0, 0), "Models/Fiji/ship_5", "", particles);
            fShip.LoadContent(content);
            fShip.Speed = GameGlobals.speedMediumFast;
            fShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            fShip.shotColor = GameGlobals.colorFiji.ToVector3();
            fShip.shotDamage = GameGlobals.ShotDamage[4];
            fShip.HullMax = 50;
            fShip.ShieldsMax = 50;
            fShip.RefireDelay = GameGlobals.ShotRefireDelay[4];
            lstFijiShips.Add(fShip);

            fShip = new Ship(new Vector3(0, 0, 0), "Models/Fiji/ship_6", "", particles);
            fShip.LoadContent(content);
            fShip.Speed = GameGlobals.speedMedium;
            fShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            fShip.shotColor = GameGlobals.colorFiji.ToVector3();
            fShip.shotDamage = GameGlobals.ShotDamage[5];
            fShip.HullMax = 60;
            fShip.ShieldsMax = 60;
            fShip.RefireDelay = GameGlobals.ShotRefireDelay[5];
            lstFijiShips.Add(fShip);

            // Tier 6 is Fiji's switch point to the large laser.
            fShip = new Ship(new Vector3(0, 0, 0), "Models/Fiji/ship_7", "", particles);
            fShip.LoadContent(content);
            fShip.Speed = GameGlobals.speedSlow;
            fShip.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
            fShip.shotColor = GameGlobals.colorFiji.ToVector3();
            fShip.shotDamage = GameGlobals.ShotDamage[6];
            fShip.HullMax = 70;
            fShip.ShieldsMax = 70;
            fShip.RefireDelay = GameGlobals.ShotRefireDelay[6];
            lstFijiShips.Add(fShip);

            // The last Fiji ship, at index 7.
            fShip = new Ship(new Vector3(0, 0, 0), "Models/Fiji/ship_8", "", particles);
            fShip.LoadContent(content);
            fShip.Speed = GameGlobals.speedVerySlow;
            fShip.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
            fShip.shotColor = GameGlobals.colorFiji.ToVector3();
            fShip.shotDamage = GameGlobals.ShotDamage[7];
            fShip.HullMax = 80;
            fShip.ShieldsMax = 80;
            fShip.RefireDelay = GameGlobals.ShotRefireDelay[7];
            lstFijiShips.Add(fShip);
            #endregion Fiji

            #region Matterhorn
            // The Matterhorn block is the fourth copy of the stat table, using colorMatterhorn and
            // its own ship_1 to ship_8 models.
            Ship mShip = new Ship(new Vector3(0, 0, 0), "Models/Matterhorn/ship_1", "", particles);
            mShip.LoadContent(content);
            mShip.Speed = GameGlobals.speedExtremelyFast;
            mShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            mShip.shotColor = GameGlobals.colorMatterhorn.ToVector3();
            mShip.shotDamage = GameGlobals.ShotDamage[0];
            mShip.HullMax = 10;
            mShip.ShieldsMax = 10;
            mShip.RefireDelay = GameGlobals.ShotRefireDelay[0];
            lstMatterhornShips.Add(mShip);

            mShip = new Ship(new Vector3(0, 0, 0), "Models/Matterhorn/ship_2", "", particles);
            mShip.LoadContent(content);
            mShip.Speed = GameGlobals.speedSuperFast;
            mShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            mShip.shotColor = GameGlobals.colorMatterhorn.ToVector3();
            mShip.shotDamage = GameGlobals.ShotDamage[1];
            mShip.HullMax = 20;
            mShip.ShieldsMax = 20;
            mShip.RefireDelay = GameGlobals.ShotRefireDelay[1];
            lstMatterhornShips.Add(mShip);

            mShip = new Ship(new Vector3(0, 0, 0), "Models/Matterhorn/ship_3", "", particles);
            mShip.LoadContent(content);
            mShip.Speed = GameGlobals.speedVeryFast;
            mShip.shipWeaponFire = mdlSmallLaser.CrosswalkModel;
            mShip.shotColor = GameGlobals.colorMatterhorn.ToVector3();
            mShip.shotDamage = GameGlobals.ShotDamage[2];
            mShip.HullMax = 30;
            mShip.ShieldsMax = 30;
            mShip.RefireDelay = GameGlobals.ShotRefireDelay[2];
            lstMatterhornShips.Add(mShip);

            // Tier 3 is Matterhorn's first medium-laser ship.
            mShip = new Ship(new Vector3(0, 0, 0), "Models/Matterhorn/ship_4", "", particles);
            mShip.LoadContent(content);
            mShip.Speed = GameGlobals.speedFast;
            mShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            mShip.shotColor = GameGlobals.colorMatterhorn.ToVector3();
            mShip.shotDamage = GameGlobals.ShotDamage[3];
            mShip.HullMax = 40;
            mShip.ShieldsMax = 40;
            mShip.RefireDelay = GameGlobals.ShotRefireDelay[3];
            lstMatterhornShips.Add(mShip);

            mShip = new Ship(new Vector3(0, 0, 0), "Models/Matterhorn/ship_5", "", particles);
            mShip.LoadContent(content);
            mShip.Speed = GameGlobals.speedMediumFast;
            mShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            mShip.shotColor = GameGlobals.colorMatterhorn.ToVector3();
            mShip.shotDamage = GameGlobals.ShotDamage[4];
            mShip.HullMax = 50;
            mShip.ShieldsMax = 50;
            mShip.RefireDelay = GameGlobals.ShotRefireDelay[4];
            lstMatterhornShips.Add(mShip);

            mShip = new Ship(new Vector3(0, 0, 0), "Models/Matterhorn/ship_6", "", particles);
            mShip.LoadContent(content);
            mShip.Speed = GameGlobals.speedMedium;
            mShip.shipWeaponFire = mdlMediumLaser.CrosswalkModel;
            mShip.shotColor = GameGlobals.colorMatterhorn.ToVector3();
            mShip.shotDamage = GameGlobals.ShotDamage[5];
            mShip.HullMax = 60;
            mShip.ShieldsMax = 60;
            mShip.RefireDelay = GameGlobals.ShotRefireDelay[5];
            lstMatterhornShips.Add(mShip);

            // Tier 6 is Matterhorn's first large-laser ship.
            mShip = new Ship(new Vector3(0, 0, 0), "Models/Matterhorn/ship_7", "", particles);
            mShip.LoadContent(content);
            mShip.Speed = GameGlobals.speedSlow;
            mShip.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
            mShip.shotColor = GameGlobals.colorMatterhorn.ToVector3();
            mShip.shotDamage = GameGlobals.ShotDamage[6];
            mShip.HullMax = 70;
            mShip.ShieldsMax = 70;
            mShip.RefireDelay = GameGlobals.ShotRefireDelay[6];
            lstMatterhornShips.Add(mShip);

            // Tier 7 closes the Matterhorn list with 80 hull and shields.
            mShip = new Ship(new Vector3(0, 0, 0), "Models/Matterhorn/ship_8", "", particles);
            mShip.LoadContent(content);
            mShip.Speed = GameGlobals.speedVerySlow;
            mShip.shipWeaponFire = mdlLargeLaser.CrosswalkModel;
            mShip.shotColor = GameGlobals.colorMatterhorn.ToVector3();
            mShip.shotDamage = GameGlobals.ShotDamage[7];
            mShip.HullMax = 80;
            mShip.ShieldsMax = 80;
            mShip.RefireDelay = GameGlobals.ShotRefireDelay[7];
            lstMatterhornShips.Add(mShip);
            #endregion Matterhorn
        }

        /// <summary>
        /// Gives spicehunters 0 to 7 a start Position and a targetposition, both built from
        /// posSpiceHunterStart and posSpiceHunterEnd. The indexes are fixed, so the array must hold
        /// at least eight entries, each with a ship set.
        /// </summary>
        private void SetUpSpiceHunterStartingPositions()
        {
            // Each pair builds a fresh Vector3 from the start point's components, then adds an
            // offset to the reused tmpPosition field. That leaves the GameGlobals points
            // unchanged.
            tmpPosition = new Vector3(GameGlobals.posSpiceHunterStart.X, GameGlobals.posSpiceHunterStart.Y, GameGlobals.posSpiceHunterStart.Z);
            // Hunter 0 has no offset and flies the center lane straight from the start point to
            // the end point.
            GameGlobals.spicehunters[0].ship.Position = tmpPosition;

            // The end point is built the same way. Each hunter's target gets the same Y offset as
            // its start, so lanes 0 to 6 keep their spacing from start to end.
            tmpPosition = new Vector3(GameGlobals.posSpiceHunterEnd.X, GameGlobals.posSpiceHunterEnd.Y, GameGlobals.posSpiceHunterEnd.Z);
            GameGlobals.spicehunters[0].ship.targetposition = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterStart.X, GameGlobals.posSpiceHunterStart.Y, GameGlobals.posSpiceHunterStart.Z);
            // Hunter 1 sits one lane above center. If the start Y is 0, it starts at Y 60 and
            // targets the end point's Y plus 60.
            tmpPosition.Y += 60;
            GameGlobals.spicehunters[1].ship.Position = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterEnd.X, GameGlobals.posSpiceHunterEnd.Y, GameGlobals.posSpiceHunterEnd.Z);
            tmpPosition.Y += 60;
            GameGlobals.spicehunters[1].ship.targetposition = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterStart.X, GameGlobals.posSpiceHunterStart.Y, GameGlobals.posSpiceHunterStart.Z);
            // Hunter 2 mirrors hunter 1 one lane below center, at −60.
            tmpPosition.Y -= 60;
            GameGlobals.spicehunters[2].ship.Position = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterEnd.X, GameGlobals.posSpiceHunterEnd.Y, GameGlobals.posSpiceHunterEnd.Z);
            tmpPosition.Y -= 60;
            GameGlobals.spicehunters[2].ship.targetposition = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterStart.X, GameGlobals.posSpiceHunterStart.Y, GameGlobals.posSpiceHunterStart.Z);
            // Hunter 3 is two lanes below, at −120.
            tmpPosition.Y -= 120;
            GameGlobals.spicehunters[3].ship.Position = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterEnd.X, GameGlobals.posSpiceHunterEnd.Y, GameGlobals.posSpiceHunterEnd.Z);
            tmpPosition.Y -= 120;
            GameGlobals.spicehunters[3].ship.targetposition = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterStart.X, GameGlobals.posSpiceHunterStart.Y, GameGlobals.posSpiceHunterStart.Z);
            // Hunter 4 is two lanes above, at +120. With hunters 0 to 4 placed, the lanes run from
            // −120 to +120.
            tmpPosition.Y += 120;
            GameGlobals.spicehunters[4].ship.Position = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterEnd.X, GameGlobals.posSpiceHunterEnd.Y, GameGlobals.posSpiceHunterEnd.Z);
            tmpPosition.Y += 120;
            GameGlobals.spicehunters[4].ship.targetposition = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterStart.X, GameGlobals.posSpiceHunterStart.Y, GameGlobals.posSpiceHunterStart.Z);
            // Hunter 5 is three lanes above, at +180.
            tmpPosition.Y += 180;
            GameGlobals.spicehunters[5].ship.Position = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterEnd.X, GameGlobals.posSpiceHunterEnd.Y, GameGlobals.posSpiceHunterEnd.Z);
            tmpPosition.Y += 180;
            GameGlobals.spicehunters[5].ship.targetposition = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterStart.X, GameGlobals.posSpiceHunterStart.Y, GameGlobals.posSpiceHunterStart.Z);
            // Hunter 6 is three lanes below, at −180, so hunters 0 to 6 fill seven lanes from −180
            // to +180 in steps of 60.
            tmpPosition.Y -= 180;
            GameGlobals.spicehunters[6].ship.Position = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterEnd.X, GameGlobals.posSpiceHunterEnd.Y, GameGlobals.posSpiceHunterEnd.Z);
            tmpPosition.Y -= 180;
            GameGlobals.spicehunters[6].ship.targetposition = tmpPosition;

            tmpPosition = new Vector3(GameGlobals.posSpiceHunterStart.X, GameGlobals.posSpiceHunterStart.Y, GameGlobals.posSpiceHunterStart.Z);
            // Hunter 7 is offset on X rather than Y. It starts 120 units along X from the center
            // start point, level with hunter 0.
            tmpPosition.X += 120;
            GameGlobals.spicehunters[7].ship.Position = tmpPosition;

            // Hunter 7's target gets no offset, so it heads for exactly the same end point as
            // hunter 0.
            tmpPosition = new Vector3(GameGlobals.posSpiceHunterEnd.X, GameGlobals.posSpiceHunterEnd.Y, GameGlobals.posSpiceHunterEnd.Z);
            GameGlobals.spicehunters[7].ship.targetposition = tmpPosition;
        }

        #endregion Initialization
    }
}
