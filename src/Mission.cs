/*
 * Plain data record for one mission: its text, rank, leader color, target and sector, plus spice
 * and enemy-kill goals with their running progress counters.
 */
using Microsoft.Xna.Framework;

namespace Old_Space
{
    public class Mission
    {
        public string MissionText;
        public string MissionSummary;
        public int Rank;
        public Color LeaderColor;
        public string TargetName;
        public bool Enemy;
        public bool SpiceGoal;
        public int SpiceQuantity;
        public int SpiceCollected;
        public bool UpgradeShip;
        public string Sector;
        internal GameEnums.MissionStatus missionStatus;
        internal GameEnums.MissionGoal missionGoal;
        internal int EnemyGoal;
        internal int EnemiesDestroyed;
        /// <summary>
        /// Stays SpiceHunter unless whoever creates the mission sets a different enemy faction.
        /// </summary>
        internal GameEnums.FactionType MissionEnemyFaction = GameEnums.FactionType.SpiceHunter;
        
    }
}
