/*
 * Holds one player's working state for a single round: the queued actions, plus the counts and
 * money changes the rules build from them. RulesManager fills the counts through the internal
 * incrementers. ApplyRoundDifferencesToPlayer then carries Profit and IngredientsDelta into the
 * persistent Player.
 */
using Microsoft.Xna.Framework;

namespace GameEngine
{
    public class PlayerRound
    {
        public Player Player { get; private set; }
        public uint NumEmployees { get; private set; }
        public uint PercentInsurance { get; private set; }
        public uint NumDeceptionSabotagesTaken { get; private set; }
        public uint NumSabotagesTaken { get; private set; }

        //Items that can update
        public uint NumIngredients { get; private set; }
        public decimal Profit { get; private set; }
        /// <summary>
        /// Net change to the player's stored ingredients this round. It goes up by 1 per purchase
        /// and down by every ingredient used or sabotaged, so it can go negative.
        /// </summary>
        public int IngredientsDelta { get; private set; }

        //Actions
        public uint ActionsTotal { get; private set; }
        /// <summary>
        /// A fixed-size buffer; only the first ActionsUsed entries are current.
        /// </summary>
        public PlayerActions[] Actions { get; private set; }
        public uint ActionsUsed { get; private set; }

        public decimal TotalMoney { get { return Player.TotalMoney; } }
        public uint TotalIngredients
        {
            get { return Player.TotalIngredients; }
        }

        public PlayerRound(Player player, uint startNumActions)
        {
            Player = player;

            ActionsTotal = startNumActions;
            ActionsUsed = 0;
            Actions = new PlayerActions[ActionsTotal];
        }

        public void ApplyRoundDifferencesToPlayer()
        {
            Player.TotalMoney += Profit;
            // Clamps at zero. For example, 1 stored with a delta of -2 gives -1, which is stored
            // as 0.
            var totalIng = (int)Player.TotalIngredients + IngredientsDelta;
            if (totalIng < 0)
                Player.TotalIngredients = 0;
            else
                Player.TotalIngredients = (uint)totalIng;
        }

        #region IncrementerMethods
        internal void AddIngredient()
        {
            NumIngredients += 1;
            IngredientsDelta += 1;
        }

        internal void SabotageIngredient(uint numSabotaged)
        {
            UseIngredient(numSabotaged);
        }
        internal void UseIngredient(uint used)
        {
            // NumIngredients stops at zero, but the delta drops by the full amount. For example, 1
            // bought and 2 used leaves NumIngredients at 0 and a delta of -1.
            if (NumIngredients < used)
            {
                NumIngredients = 0;
            }
            else
            {
                NumIngredients -= used;
            }
            IngredientsDelta -= (int)used;
        }

        internal void AddEmployee()
        {
            NumEmployees += 1;
        }
        internal void SabotageEmployee(uint numSabotaged)
        {
            if (NumEmployees < numSabotaged)
            {
                NumEmployees = 0;
            }
            else
            {
                NumEmployees -= numSabotaged;
            }
        }
        internal void SetPercentInsurance(uint percentInsurance)
        {
            PercentInsurance = percentInsurance;
        }
        internal void AddSabotageTaken(PlayerIndex playerFrom)
        {
            // A sabotage from the player's own seat is counted separately and is later always
            // reported as covered.
            if (playerFrom == Player.Id)
            {
                NumDeceptionSabotagesTaken += 1;
            }
            else
            {
                NumSabotagesTaken += 1;
            }
        }

        internal void UpdateBalance(decimal value)
        {
            Profit += value;
        }
        
        public void AddAction(PlayerActions newAction)
        {
            // Once every slot is filled, further actions are silently ignored.
            if (ActionsUsed < ActionsTotal)
            {
                Actions[ActionsUsed] = newAction;
                ActionsUsed += 1;
            }
        }

        public void RemoveLastAction()
        {
            // Only the count shrinks; the old value stays in its slot until it is overwritten.
            if (ActionsUsed > 0)
            {
                ActionsUsed -= 1;
            }
        }
        #endregion
    }
}
