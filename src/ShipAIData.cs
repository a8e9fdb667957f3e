/*
 * Holds one ship's AI bookkeeping with no behaviour of its own: a private state starting at Idle,
 * a decision interval starting at GameGlobals.AIEasyDecisionTime with a CurrentDecisionTime
 * counter, and a goal position with a radius and flags.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Old_Space
{
    public class ShipAIData
    {
        #region Constructors

        public ShipAIData()
        {
            
        }

        #endregion

        #region Fields

        private GameEnums.AIState droidState = GameEnums.AIState.Idle;
        public float DecisionInterval = GameGlobals.AIEasyDecisionTime;              // how often we make decisions
        public float CurrentDecisionTime;
        public Vector3 goalLocation = Vector3.Zero;
        public float TargetRadius;
        public bool HasGoal;
        public bool Stop;

        #endregion
    }
}
