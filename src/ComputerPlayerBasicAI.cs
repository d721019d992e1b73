/*
 * A rule-based computer player that first builds up stock, staff and insurance, then sabotages the
 * richest opponent. It reads the actions already queued this round, so each call picks the next
 * step in a fixed priority.
 */
using Microsoft.Xna.Framework;

namespace GameEngine
{
    public class ComputerPlayerBasicAI : ComputerPlayer
    {
        public ComputerPlayerBasicAI(Player player, System.Random random) : base(player, random)
        {
        }


        protected override PlayerActions CalculateNextMove(Round round)
        {
            var me = round.Players[Player.Id];
            var numEmployeeActions = 0;
            var numIngredientActions = 0;
            var numInsureActions = 0;
            // Counts only the current actions, not slots left over from undone ones.
            for (int i = 0; i < me.ActionsUsed; i++)
            {
                switch (me.Actions[i])
                {
                    case PlayerActions.BuyIngredients:
                        numIngredientActions++;
                        break;
                    case PlayerActions.HireEmployees:
                        numEmployeeActions++;
                        break;
                    case PlayerActions.Insure:
                        numInsureActions++;
                        break;
                }
            }

            // Queued buys count toward the target of three ingredients. For example, 1 in stock
            // with one buy queued gives 2, so another buy is chosen.
            if (me.TotalIngredients + numIngredientActions < 3)
            {
                return PlayerActions.BuyIngredients;
            }
            // Hiring and insuring count only this round's queued actions, since employees and
            // insurance start over with each new PlayerRound.
            if (numEmployeeActions < 2)
            {
                return PlayerActions.HireEmployees;
            }
            else if (numInsureActions == 0)
            {
                return PlayerActions.Insure;
            }
            //Find sabotage player with most money
            PlayerIndex playerToSabotage = PlayerIndex.One;
            decimal max = 0;
            // Seats are read as 0 to Count-1. The strict > keeps the lower seat on a tie, and
            // PlayerIndex.One stays chosen when no other player holds more than zero money.
            for (int i = 0; i < round.Players.Count; ++i)
            {
                if (i != (int)Player.Id && round.Players[(PlayerIndex)i].TotalMoney > max)
                {
                    max = round.Players[(PlayerIndex)i].TotalMoney;
                    playerToSabotage = (PlayerIndex)i;
                }
            }
            switch (playerToSabotage)
            {
                case PlayerIndex.One:
                    return PlayerActions.SabotagePlayer1;
                case PlayerIndex.Two:
                    return PlayerActions.SabotagePlayer2;
                case PlayerIndex.Three:
                    return PlayerActions.SabotagePlayer3;
                case PlayerIndex.Four:
                    return PlayerActions.SabotagePlayer4;
            }
            return PlayerActions.BuyIngredients;
        }
    }
}
