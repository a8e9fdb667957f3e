/*
 * Groups the game's enumerations with helpers that turn some of them into display text: factions,
 * a separate rank ladder for each faction, difficulty, game, AI and mission states. Each enum
 * numbers its values from 0 in declared order, and other code relies on this when it passes a
 * faction as a plain int, as ParticleManager.CreateWeaponPulse does. The static name methods map
 * each value to a fixed string, adding spaces or hyphens. Most return an empty string for any
 * value they do not list, while GetSpiceHunterRank falls back to its last rank.
 */
namespace Old_Space
{
    class GameEnums
    {
        /// <summary>
        /// Values run from Cyprus = 0 to SpiceHunter = 5; only the first four have a name in
        /// FactionName and a case in ParticleManager.CreateWeaponPulse.
        /// </summary>
        public enum FactionType
        {
            Cyprus,
            Denali,
            Fiji,
            Matterhorn,
            Nebula,
            SpiceHunter
        }

        /// <summary>
        /// Each faction's rank enum here lists eight ranks numbered 0 to 7, so casting gives a
        /// position in the list, e.g. CyprusRank.Captain is 5.
        /// </summary>
        public enum CyprusRank
        {
            Ensign,
            SubLieutenant,
            Lieutenant,
            LieutenantCommander,
            Commander,
            Captain,
            Commodore,
            RearAdmiral
        }

        /// <summary>
        /// These ranks are spelled as single words here; GetMatterhornRank adds the spaces, e.g.
        /// PilusPrior becomes "Pilus Prior".
        /// </summary>
        public enum MatterhornRank
        {
            Tirones,
            Milites,
            Principales,
            PilusPrior,
            Centurion,
            PrimusPilus,
            Legatus,
            PraefectusCastrorum
        }

        /// <summary>
        /// GetDenaliRank writes the lieutenant ranks with digits, e.g. FirstLieutenant becomes "1st
        /// Lieutenant".
        /// </summary>
        public enum DenaliRank
        {
            SecondLieutenant,
            FirstLieutenant,
            Captain,
            Major,
            LieutenantColonel,
            Colonel,
            BrigadierGeneral,
            MajorGeneral
        }

        public enum FijiRank
        {
            Skirmisher,
            Raider,
            Duelist,
            Dragoon,
            Champion,
            GrandChampion,
            Paladin,
            Templar
        }

        /// <summary>
        /// Has only two values, 0 and 1; GetSpiceHunterRank names Fledgling and treats every other
        /// value as Mothership.
        /// </summary>
        public enum SpiceHunterRank
        {
            Fledgling,
            Mothership
        }

        /// <summary>
        /// Returns the display name for the four factions that have a case. Nebula, SpiceHunter and
        /// any out-of-range cast such as (FactionType)9 give an empty string, so the result can be
        /// empty.
        /// </summary>
        public static string FactionName(FactionType faction)
        {
            string name = "";

            switch (faction)
            {
                case FactionType.Cyprus:
                    name = "Cyprus";
                    break;
                case FactionType.Denali:
                    name = "Denali";
                    break;
                case FactionType.Fiji:
                    name = "Fiji";
                    break;
                case FactionType.Matterhorn:
                    name = "Matterhorn";
                    break;
                default:
                    break;
            }

            return name;
        }



        public enum GameDifficulty
        {
            Easy,
            Medium,
            Hard
        }

        public enum GameState
        {
            Playing,
            EndGame,
            CheckForHighscores,
            EndGameAnimation
        }

        /// <summary>
        /// Idle is the starting state in ShipAIData; values run from GotoPosition = 0 to
        /// GatherSpice = 6.
        /// </summary>
        public enum AIState
        {
            GotoPosition,
            FireAtNearestEnemy,
            Idle,
            Attack,
            RunToBase,
            FireAtAsteroid,
            GatherSpice
        }
        public enum AIType
        {
            Friendly,
            Hostile
        }

        public enum MissionGoal
        {
            GatherSpice,
            DestroyAsteroid,
            DestroyEnemy,
            DestroyEnemies,
            UpgradeShip,
            PickupLeader,
            HeadToMakeoutNebula,
            DestroyChokePoint

        }

        public enum MissionStatus
        {
            InProgress,
            Completed,
            Failed
        }

        /// <summary>
        /// Maps each CyprusRank to its display text, adding spaces and a hyphen, e.g. SubLieutenant
        /// becomes "Sub-Lieutenant". An int cast outside 0 to 7 falls to the default case and
        /// returns an empty string.
        /// </summary>
        public static string GetCyprusRank(CyprusRank rank)
        {
            string ret = "";

            switch (rank)
            {
                case CyprusRank.Captain:
                    ret = "Captain";
                    break;
                case CyprusRank.Commander:
                    ret = "Commander";
                    break;
                case CyprusRank.Commodore:
                    ret = "Commodore";
                    break;
                case CyprusRank.Ensign:
                    ret = "Ensign";
                    break;
                case CyprusRank.Lieutenant:
                    ret = "Lieutenant";
                    break;
                case CyprusRank.LieutenantCommander:
                    ret = "Lieutenant Commander";
                    break;
                case CyprusRank.RearAdmiral:
                    ret = "Rear Admiral";
                    break;
                case CyprusRank.SubLieutenant:
                    ret = "Sub-Lieutenant";
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Follows the same pattern as GetCyprusRank: every declared value has a case, and any
        /// undeclared value returns an empty string.
        /// </summary>
        public static string GetDenaliRank(DenaliRank rank)
        {
            string ret = "";

            switch (rank)
            {
                case DenaliRank.Captain:
                    ret = "Captain";
                    break;
                case DenaliRank.BrigadierGeneral:
                    ret = "Brigadier General";
                    break;
                case DenaliRank.Colonel:
                    ret = "Colonel";
                    break;
                case DenaliRank.FirstLieutenant:
                    ret = "1st Lieutenant";
                    break;
                case DenaliRank.LieutenantColonel:
                    ret = "Lieutenant Colonel";
                    break;
                case DenaliRank.Major:
                    ret = "Major";
                    break;
                case DenaliRank.MajorGeneral:
                    ret = "Major General";
                    break;
                case DenaliRank.SecondLieutenant:
                    ret = "2nd Lieutenant";
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Only GrandChampion changes, becoming "Grand Champion"; the other names pass through as
        /// spelled, and undeclared values return an empty string.
        /// </summary>
        public static string GetFijiRank(FijiRank rank)
        {
            string ret = "";

            switch (rank)
            {
                case FijiRank.Champion:
                    ret = "Champion";
                    break;
                case FijiRank.Dragoon:
                    ret = "Dragoon";
                    break;
                case FijiRank.Duelist:
                    ret = "Duelist";
                    break;
                case FijiRank.GrandChampion:
                    ret = "Grand Champion";
                    break;
                case FijiRank.Paladin:
                    ret = "Paladin";
                    break;
                case FijiRank.Raider:
                    ret = "Raider";
                    break;
                case FijiRank.Skirmisher:
                    ret = "Skirmisher";
                    break;
                case FijiRank.Templar:
                    ret = "Templar";
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Spaces are added to PilusPrior, PrimusPilus and PraefectusCastrorum, and undeclared
        /// values return an empty string.
        /// </summary>
        public static string GetMatterhornRank(MatterhornRank rank)
        {
            string ret = "";

            switch (rank)
            {
                case MatterhornRank.Centurion:
                    ret = "Centurion";
                    break;
                case MatterhornRank.Legatus:
                    ret = "Legatus";
                    break;
                case MatterhornRank.Milites:
                    ret = "Milites";
                    break;
                case MatterhornRank.PilusPrior:
                    ret = "Pilus Prior";
                    break;
                case MatterhornRank.PraefectusCastrorum:
                    ret = "Praefectus Castrorum";
                    break;
                case MatterhornRank.PrimusPilus:
                    ret = "Primus Pilus";
                    break;
                case MatterhornRank.Principales:
                    ret = "Principales";
                    break;
                case MatterhornRank.Tirones:
                    ret = "Tirones";
                    break;
                default:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Unlike the other getters, the default case returns "Mothership". Mothership and any
        /// value other than Fledgling, e.g. (SpiceHunterRank)7, get that name, so the result is
        /// never empty.
        /// </summary>
        public static string GetSpiceHunterRank(SpiceHunterRank rank)
        {
            string ret = "";

            switch (rank)
            {
                case SpiceHunterRank.Fledgling:
                    ret = "Fledgling";
                    break;
                default:
                    ret = "Mothership";
                    break;
            }

            return ret;
        }

    }
}
