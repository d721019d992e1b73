/*
 * Scores a round in two passes over the players. GatherActions turns each queued action into
 * counts on the PlayerRound objects, including marking sabotage on its target. This ensures every
 * target's count is complete before ProcessActions charges for ingredients, resolves sabotage with
 * insurance rolls and pays coffee profit. The class also draws the per-round prices from the
 * shared Random, so the order of all draws decides what a seed produces.
 */
using System;
using Microsoft.Xna.Framework;

namespace GameEngine
{
    public class RulesManager
    {
        public const uint NumActionsToStart = 4;
        public const uint EmployeesLostPerSabotage = 1;
        public const uint IngredientsLostPerSabotage = 2;
        /// <summary>
        /// Each ingredient makes this many batches, which scales both its cost and the coffee it
        /// yields.
        /// </summary>
        public const uint BatchesPerIngredient = 100;

        private Random random;
        /// <summary>
        /// One slot per seat, returned by every ProcessRound call and overwritten in place, so an
        /// earlier result changes with the next round. A seat without a player keeps null or an
        /// older entry.
        /// </summary>
        private PlayerEvent[] playerEvents = new PlayerEvent[4];

        internal RulesManager(Random random)
        {
            this.random = random;
        }

        internal PlayerEvent[] ProcessRound(Round round)
        {
            // Gathering must finish for all players first, since a later player's sabotage adds to
            // an earlier player's counts.
            GatherActions(round);
            ProcessActions(round, playerEvents);
            return playerEvents;
        }

        private void GatherActions(Round round)
        {
            foreach (var player in round.Players)
            {
                PlayerIndex playerIndex = player.Key;
                PlayerRound playerState = player.Value;
                for (int i = 0; i < playerState.ActionsUsed; i++)
                {
                    switch (playerState.Actions[i])
                    {
                        case PlayerActions.BuyIngredients:
                            playerState.AddIngredient();
                            break;
                        case PlayerActions.HireEmployees:
                            playerState.AddEmployee();
                            break;
                        case PlayerActions.Insure:
                            BuyInsuranceForPlayer(playerState);
                            break;
                        case PlayerActions.SabotagePlayer1:
                            round.Players[PlayerIndex.One].AddSabotageTaken(playerIndex);
                            break;
                        case PlayerActions.SabotagePlayer2:
                            round.Players[PlayerIndex.Two].AddSabotageTaken(playerIndex);
                            break;
                        case PlayerActions.SabotagePlayer3:
                            round.Players[PlayerIndex.Three].AddSabotageTaken(playerIndex);
                            break;
                        case PlayerActions.SabotagePlayer4:
                            round.Players[PlayerIndex.Four].AddSabotageTaken(playerIndex);
                            break;
                    }
                }
            }
        }

        private void BuyInsuranceForPlayer(PlayerRound playerRound)
        {
            // Each Insure action moves up one step, from 0 to 50 to 75 to 90 to 100, and then
            // stays at 100. For example, two Insure actions give 75.
            if (playerRound.PercentInsurance == 0)
            {
                playerRound.SetPercentInsurance(50);
            }
            else if (playerRound.PercentInsurance == 50)
            {
                playerRound.SetPercentInsurance(75);
            }
            else if (playerRound.PercentInsurance == 75)
            {
                playerRound.SetPercentInsurance(90);
            }
            else
            {
                playerRound.SetPercentInsurance(100);
            }
        }

        private void ProcessActions(Round round, PlayerEvent[] playerEvents)
        {
            //Execute the logic for each round
            foreach (var player in round.Players)
            {
                PlayerIndex playerIndex = player.Key;
                PlayerRound playerRound = player.Value;
                PlayerEvent playerEvent = new PlayerEvent(playerRound);

                playerEvent.AddEvent(Event.IngredientsBought, playerRound.NumIngredients);
                playerEvent.AddEvent(Event.EmployeeHired, playerRound.NumEmployees);

                // Sabotage runs before profit, because losing employees or ingredients lowers what
                // the profit step can use.
                ProcessExpenses(round, playerRound, playerEvent);
                ProcessSabotage(playerRound, playerEvent);
                ProcessCoffeeProfit(round, playerRound, playerEvent);

                playerEvents[(int)playerIndex] = playerEvent;
            }
        }

        private void ProcessExpenses(Round round, PlayerRound player, PlayerEvent playerEvent)
        {
            // The cost is negative. For example, 3 ingredients at price 1.2 give -3 * 1.2 * 100 =
            // -360.
            decimal ingCost = (-1 * player.NumIngredients) * round.IngredientPrice * BatchesPerIngredient;
            player.UpdateBalance(ingCost);

            playerEvent.AddEvent(Event.MoneyEarned, ingCost);
        }

        private void ProcessSabotage(PlayerRound player, PlayerEvent playerEvent)
        {
            uint sabotagesLeft = player.NumSabotagesTaken;
            while (sabotagesLeft > 0)
            {
                // Next(0, 100) gives 0 to 99, so 50 percent insurance covers rolls 0 to 49 and 100
                // percent covers every roll.
                if (player.PercentInsurance > this.random.Next(0, 100))
                {
                    playerEvent.AddEvent(Event.SabotageInsuranceCovered, 1);
                }
                else if (player.NumEmployees > 0)
                {
                    // An uncovered sabotage takes an employee first. Only when none are left does
                    // it take ingredients, judged by the stock from earlier rounds rather than
                    // this round's purchases; with neither, it has no effect.
                    player.SabotageEmployee(EmployeesLostPerSabotage);
                    playerEvent.AddEvent(Event.SabotageEmployeeLost, EmployeesLostPerSabotage);
                }
                else if (player.TotalIngredients > 0)
                {
                    player.SabotageIngredient(IngredientsLostPerSabotage);
                    playerEvent.AddEvent(Event.SabotageIngredientLost, IngredientsLostPerSabotage);
                }

                sabotagesLeft--;
            }

            // Sabotages from the player's own seat use no roll and are always reported as covered.
            sabotagesLeft = player.NumDeceptionSabotagesTaken;
            while (sabotagesLeft > 0)
            {
                playerEvent.AddEvent(Event.SabotageInsuranceCovered, 1);
                sabotagesLeft--;
            }
        }

        private void ProcessCoffeeProfit(Round round, PlayerRound player, PlayerEvent playerEvent)
        {
            // Each employee can use one ingredient. For example, 5 in stock with 3 employees uses
            // 3. A stock that sabotage took below zero uses none.
            var ingredientsCanBeUsed = (uint)Math.Max(0, Math.Min(player.TotalIngredients + player.IngredientsDelta, player.NumEmployees));
            player.UseIngredient(ingredientsCanBeUsed);

            // For example, 4 ingredients used at coffee price 2.5 earn 4 * 100 * 2.5 = 1000, and
            // the delta has already dropped by 4.
            decimal profit = (ingredientsCanBeUsed * BatchesPerIngredient) * round.CoffeePrice;

            player.UpdateBalance(profit);

            playerEvent.AddEvent(Event.MoneyEarned, profit);
        }

        internal decimal GetNextRoundCoffeePrice()
        {
            // The coffee price is uniform in [1, 4) and the ingredient price in [0.5, 2).
            return new decimal((random.NextDouble() * 3) + 1);
        }
        internal decimal GetNextRoundIngredientPrice()
        {
            return new decimal((random.NextDouble() * 1.5) + 0.5);
        }
    }
}
