/*
 * Tests the round from start to end: seating players, opening a round with seeded prices, filling
 * and undoing the four action slots, scoring with Process, and carrying the scores into the
 * players' totals with ApplyRoundDifferencesToPlayers. Process returns per-seat event tables
 * indexed by (int)PlayerIndex, and the tests read decimal counts such as IngredientsBought or
 * MoneyEarned from them. NewGame and Choose are shared helpers, also used by the computer-player
 * tests, that build a game of up to four seats and queue actions for one seat.
 */
using System;
using System.Linq;
using GameEngine;
using Microsoft.Xna.Framework;
using Xunit;

namespace GameEngine.Tests
{
    public class RoundTests
    {
        /// <summary>
        /// Seats are filled in order from PlayerIndex.One, cast from 0, so seats = 2 gives seats
        /// One and Two only; the game is created for five rounds.
        /// </summary>
        internal static GameManager NewGame(int seed = 1, int seats = 4)
        {
            var game = new GameManager(5, seed);
            for (int i = 0; i < seats; i++)
            {
                game.AddPlayer((PlayerIndex)i);
            }
            return game;
        }

        /// <summary>
        /// Actions are added in the given order, which matters because RemoveLastAction undoes the
        /// latest one and anything past four slots is dropped.
        /// </summary>
        internal static void Choose(Round round, PlayerIndex seat, params PlayerActions[] actions)
        {
            foreach (var action in actions)
            {
                round.Players[seat].AddAction(action);
            }
        }

        [Fact]
        public void SetUpGame_SeatsPlayersUntilTheFirstRound()
        {
            var game = NewGame();
            Assert.Equal(new[] { PlayerIndex.One, PlayerIndex.Two, PlayerIndex.Three, PlayerIndex.Four }, game.Players.Keys);
            game.GetNextRound();
            // Once the first round is open no player can join, not even on a seat that already
            // exists, and the message names the round.
            var error = Assert.Throws<Exception>(() => game.AddPlayer(PlayerIndex.Four));
            Assert.Equal("Cannot add player at round 1.", error.Message);
        }

        [Fact]
        public void OpenRound_DrawsSeededPricesAndFourSlots()
        {
            var round = NewGame(3).GetNextRound();
            // Two games built with the same seed must draw identical prices for their first round.
            var again = NewGame(3).GetNextRound();
            // Ingredient prices lie between 0.5 and just under 2, coffee prices between 1 and just
            // under 4.
            Assert.InRange(round.IngredientPrice, 0.5m, 1.9999m);
            Assert.InRange(round.CoffeePrice, 1m, 3.9999m);
            Assert.Equal(round.IngredientPrice, again.IngredientPrice);
            Assert.Equal(round.CoffeePrice, again.CoffeePrice);
            Assert.All(round.Players.Values, p => Assert.Equal(4, p.Actions.Length));
        }

        [Fact]
        public void ChooseActions_IgnoresAFifthAndAnEmptyUndo()
        {
            var round = NewGame().GetNextRound();
            var player = round.Players[PlayerIndex.One];
            // Undoing with no actions chosen leaves ActionsUsed at zero rather than wrapping the
            // unsigned count.
            player.RemoveLastAction();
            Assert.Equal(0u, player.ActionsUsed);
            // Five actions meet four slots: the trailing BuyIngredients is dropped and the slots
            // keep four hires.
            Choose(round, PlayerIndex.One, PlayerActions.HireEmployees, PlayerActions.HireEmployees, PlayerActions.HireEmployees, PlayerActions.HireEmployees, PlayerActions.BuyIngredients);
            Assert.Equal(4u, player.ActionsUsed);
            Assert.All(player.Actions, a => Assert.Equal(PlayerActions.HireEmployees, a));
        }

        [Fact]
        public void ScoreRound_UndoneActionIsNotScored()
        {
            var round = NewGame().GetNextRound();
            Choose(round, PlayerIndex.Four, PlayerActions.HireEmployees, PlayerActions.SabotagePlayer3, PlayerActions.BuyIngredients);
            // The undo removes BuyIngredients, so seat Four buys nothing and its hire earns 0.
            round.Players[PlayerIndex.Four].RemoveLastAction();
            var events = round.Process()[(int)PlayerIndex.Four].Events;
            Assert.Equal(0m, events[Event.IngredientsBought]);
            Assert.Equal(0m, events[Event.MoneyEarned]);
        }

        [Fact]
        public void ScoreRoundAndCarryIntoTotals_ChargesBuysAndSellsWhatEmployeesUse()
        {
            var game = NewGame();
            var round = game.GetNextRound();
            Choose(round, PlayerIndex.One, PlayerActions.BuyIngredients, PlayerActions.BuyIngredients, PlayerActions.HireEmployees);
            var events = round.Process()[(int)PlayerIndex.One].Events;
            // Each purchase costs 100 times the ingredient price and the one employee earns 100
            // times the coffee price; with prices 1.20 and 3.00 this is -240 + 300 = 60.
            var earned = -2 * round.IngredientPrice * 100 + 1 * 100 * round.CoffeePrice;
            Assert.Equal(2m, events[Event.IngredientsBought]);
            Assert.Equal(1m, events[Event.EmployeeHired]);
            Assert.Equal(earned, events[Event.MoneyEarned]);

            // Totals start at zero, so TotalMoney equals the round's earnings, and the employee
            // uses one of the two bought ingredients, leaving one.
            round.ApplyRoundDifferencesToPlayers();
            Assert.Equal(earned, game.Players[PlayerIndex.One].TotalMoney);
            Assert.Equal(1u, game.Players[PlayerIndex.One].TotalIngredients);
        }

        [Fact]
        public void ScoreRound_InsuranceClimbsTheLadderAndFullCoverAlwaysCovers()
        {
            var round = NewGame().GetNextRound();
            for (int seat = 0; seat < 4; seat++)
            {
                // Seat n, counted from 0, insures n + 1 times, giving the ladder 50, 75, 90 and
                // 100 percent for one to four insure actions.
                for (int i = 0; i <= seat; i++)
                {
                    round.Players[(PlayerIndex)seat].AddAction(PlayerActions.Insure);
                }
            }
            round.Process();
            Assert.Equal(new uint[] { 50, 75, 90, 100 }, round.Players.Values.Select(p => p.PercentInsurance));

            var full = NewGame().GetNextRound();
            Choose(full, PlayerIndex.Four, PlayerActions.Insure, PlayerActions.Insure, PlayerActions.Insure, PlayerActions.Insure);
            // Four sabotages against a fully insured seat are all reported as covered.
            Choose(full, PlayerIndex.One, PlayerActions.SabotagePlayer4, PlayerActions.SabotagePlayer4, PlayerActions.SabotagePlayer4, PlayerActions.SabotagePlayer4);
            Assert.Equal(4m, full.Process()[(int)PlayerIndex.Four].Events[Event.SabotageInsuranceCovered]);
        }

        [Fact]
        public void ScoreRound_SabotageTakesAnEmployeeThenIngredientsAndNeverHurtsOnesOwnSeat()
        {
            var game = NewGame();
            // Seat One starts with 3 ingredients and one hire; seat Two sabotages it twice, and
            // seat Three sabotages its own seat.
            game.Players[PlayerIndex.One].TotalIngredients = 3;
            var round = game.GetNextRound();
            Choose(round, PlayerIndex.One, PlayerActions.HireEmployees);
            Choose(round, PlayerIndex.Two, PlayerActions.SabotagePlayer1, PlayerActions.SabotagePlayer1);
            Choose(round, PlayerIndex.Three, PlayerActions.HireEmployees, PlayerActions.SabotagePlayer3);
            var events = round.Process();

            var one = events[(int)PlayerIndex.One].Events;
            // One employee and two ingredients are lost, and with its only employee gone seat One
            // earns nothing.
            Assert.Equal(1m, one[Event.SabotageEmployeeLost]);
            Assert.Equal(2m, one[Event.SabotageIngredientLost]);
            Assert.Equal(0m, one[Event.MoneyEarned]);
            var three = events[(int)PlayerIndex.Three].Events;
            // Self-sabotage is reported as covered and removes no employee, so seat Three keeps
            // its hire.
            Assert.Equal(1m, three[Event.SabotageInsuranceCovered]);
            Assert.False(three.ContainsKey(Event.SabotageEmployeeLost));
            Assert.Equal(1u, round.Players[PlayerIndex.Three].NumEmployees);

            round.ApplyRoundDifferencesToPlayers();
            // 3 ingredients minus the 2 lost leaves 1 once the totals are updated.
            Assert.Equal(1u, game.Players[PlayerIndex.One].TotalIngredients);
        }

        [Fact]
        public void ScoreRound_SabotageBeyondTheStockUsesNothingAndEarnsNothing()
        {
            var game = NewGame();
            game.Players[PlayerIndex.One].TotalIngredients = 2;
            var round = game.GetNextRound();
            // Two sabotages hit a seat that holds only 2 ingredients and chose no actions; money
            // and ingredients are both expected to end at zero, not below.
            Choose(round, PlayerIndex.Two, PlayerActions.SabotagePlayer1);
            Choose(round, PlayerIndex.Three, PlayerActions.SabotagePlayer1);
            Assert.Equal(0m, round.Process()[(int)PlayerIndex.One].Events[Event.MoneyEarned]);

            round.ApplyRoundDifferencesToPlayers();
            Assert.Equal(0m, game.Players[PlayerIndex.One].TotalMoney);
            Assert.Equal(0u, game.Players[PlayerIndex.One].TotalIngredients);
        }
    }
}
