/*
 * Checks the computer opponents, the countdown Timer and the mapping from seats to sabotage
 * actions. Each test builds its game with RoundTests.NewGame and drives GetNextMove with synthetic
 * frames from Frame, in which only the elapsed time changes. Random is seeded with 1 so the chosen
 * moves repeat from run to run. Moves are either fed back with AddAction, so the opponent sees its
 * own earlier choices, or only collected to see which moves occur.
 */
using System;
using System.Collections.Generic;
using GameEngine;
using Microsoft.Xna.Framework;
using Xunit;

namespace GameEngine.Tests
{
    public class ComputerPlayerTests
    {
        /// <summary>
        /// Builds a frame with the given elapsed time and a total time of zero.
        /// </summary>
        private static GameTime Frame(double seconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds));
        }

        [Fact]
        public void GetNextMove_WaitsOutTheThinkTime()
        {
            var game = RoundTests.NewGame();
            var round = game.GetNextRound();
            var opponent = new ComputerPlayerBasicAI(game.Players[PlayerIndex.One], new Random(1));
            opponent.ResetRound();
            var stopped = new Timer();
            // With a Timer that was never started, a 0.9 s frame is still too short for a move,
            // while a following 5 s frame yields one.
            Assert.Equal(PlayerActions.None, opponent.GetNextMove(round, Frame(0.9), stopped));
            Assert.Equal(PlayerActions.BuyIngredients, opponent.GetNextMove(round, Frame(5), stopped));

            // ResetRound starts the wait again; with a 10 s countdown running, 0.4 s gives nothing
            // but a further 0.2 s does.
            opponent.ResetRound();
            var countdown = new Timer(10);
            Assert.Equal(PlayerActions.None, opponent.GetNextMove(round, Frame(0.4), countdown));
            Assert.Equal(PlayerActions.BuyIngredients, opponent.GetNextMove(round, Frame(0.2), countdown));
        }

        [Fact]
        public void BasicAI_BuysHiresInsuresThenSabotagesTheRichestRival()
        {
            var game = RoundTests.NewGame();
            var round = game.GetNextRound();
            // Seat One owns two ingredients, and seats Two and Three hold 5 and 9 money, so the
            // expected sabotage targets seat Three, the richest rival.
            game.Players[PlayerIndex.One].TotalIngredients = 2;
            game.Players[PlayerIndex.Two].TotalMoney = 5;
            game.Players[PlayerIndex.Three].TotalMoney = 9;
            var opponent = new ComputerPlayerBasicAI(game.Players[PlayerIndex.One], new Random(1));
            var moves = new List<PlayerActions>();
            for (int i = 0; i < 5; i++)
            {
                // Five calls meet four slots: each move is added back so the opponent sees its own
                // picks, and the round ignores the fifth AddAction.
                moves.Add(opponent.GetNextMove(round, Frame(5), new Timer()));
                round.Players[PlayerIndex.One].AddAction(moves[i]);
            }
            Assert.Equal(new[] { PlayerActions.BuyIngredients, PlayerActions.HireEmployees, PlayerActions.HireEmployees, PlayerActions.Insure, PlayerActions.SabotagePlayer3 }, moves);
        }

        private static HashSet<PlayerActions> RandomAIMovesAsSeatTwo(GameManager game)
        {
            var round = game.GetNextRound();
            var opponent = new ComputerPlayerRandomAI(game.Players[PlayerIndex.Two], new Random(1));
            var moves = new HashSet<PlayerActions>();
            // Moves are not added back, so all 400 draws see the same empty round and the set
            // collects the distinct moves picked from it.
            for (int i = 0; i < 400; i++)
            {
                moves.Add(opponent.GetNextMove(round, Frame(5), new Timer()));
            }
            return moves;
        }

        [Fact]
        public void RandomAI_SabotagesEveryRivalButNeverItsOwnSeat()
        {
            var moves = RandomAIMovesAsSeatTwo(RoundTests.NewGame());
            Assert.Contains(PlayerActions.SabotagePlayer1, moves);
            Assert.Contains(PlayerActions.SabotagePlayer4, moves);
            Assert.DoesNotContain(PlayerActions.SabotagePlayer2, moves);

            // With only seats One and Two filled, sabotage of the empty seats Three and Four must
            // never come up.
            moves = RandomAIMovesAsSeatTwo(RoundTests.NewGame(seats: 2));
            Assert.Contains(PlayerActions.SabotagePlayer1, moves);
            Assert.DoesNotContain(PlayerActions.SabotagePlayer3, moves);
            Assert.DoesNotContain(PlayerActions.SabotagePlayer4, moves);
        }

        [Fact]
        public void GetComputerPlayer_GivesBothKinds()
        {
            var random = new Random(1);
            var kinds = new HashSet<Type>();
            for (int i = 0; i < 20; i++)
            {
                // The same Random is passed to every call, so twenty draws in a row are expected
                // to yield both kinds.
                kinds.Add(ComputerPlayer.GetComputerPlayer(new Player(PlayerIndex.One), random).GetType());
            }
            Assert.Equal(new HashSet<Type> { typeof(ComputerPlayerBasicAI), typeof(ComputerPlayerRandomAI) }, kinds);
        }

        [Fact]
        public void Timer_CountsDownAndStopsWhenTheFrameOutlastsIt()
        {
            var timer = new Timer(1);
            Assert.True(timer.Advance(Frame(0.75)).Running);
            Assert.Equal(0.25, timer.TimeRemaining, 6);
            Assert.False(timer.Advance(Frame(0.5)).Running);

            timer.Start(10);
            // EndTimer does not stop the timer at once: Running stays true until the next Advance,
            // which ends it after one frame.
            timer.EndTimer();
            Assert.True(timer.Running);
            Assert.False(timer.Advance(Frame(1.0 / 60)).Running);
        }

        [Fact]
        public void ConvertToSabotagePlayerActions_MapsSeatsAndRejectsOthers()
        {
            Assert.Equal(PlayerActions.SabotagePlayer1, Helper.ConvertToSabotagePlayerActions(PlayerIndex.One));
            Assert.Equal(PlayerActions.SabotagePlayer4, Helper.ConvertToSabotagePlayerActions(PlayerIndex.Four));
            // (PlayerIndex)4 lies past seat Four; Assert.Throws<Exception> passes only if exactly
            // Exception is thrown, not a subclass.
            Assert.Throws<Exception>(() => Helper.ConvertToSabotagePlayerActions((PlayerIndex)4));
        }
    }
}
