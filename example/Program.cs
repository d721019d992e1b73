/*
 * Runs a whole game headlessly with four computer opponents, one per seat, each chosen by
 * ComputerPlayer.GetComputerPlayer. Every round is opened with GetNextRound and the opponents are
 * reset. Fixed 1/60 s frames are then fed to each opponent until a 10 s countdown stops, and any
 * move other than None goes into that seat's action slots. The round is processed and its actions
 * and events are printed, then ApplyRoundDifferencesToPlayers carries the results into the
 * players' totals before the next round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameEngine;
using Microsoft.Xna.Framework;

namespace Example
{
    /// <summary>
    /// Plays a game of four computer opponents the way a game loop would: frames of 1/60 s until
    /// each round's countdown ends. Arguments: [seed] [rounds], by default 1 and 5.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var seed = args.Length > 0 ? int.Parse(args[0]) : 1;
            var rounds = args.Length > 1 ? uint.Parse(args[1]) : 5;

            var game = new GameManager(rounds, seed);
            // One Random is shared by all four opponents, so the order of the seats changes what
            // each one draws.
            var random = new Random(seed);
            var opponents = new List<IComputerPlayer>();
            foreach (var index in new[] { PlayerIndex.One, PlayerIndex.Two, PlayerIndex.Three, PlayerIndex.Four })
            {
                game.AddPlayer(index);
                var opponent = ComputerPlayer.GetComputerPlayer(game.Players[index], random);
                opponents.Add(opponent);
                Console.WriteLine("{0}: {1}", index, opponent.GetType().Name);
            }

            // The same GameTime serves every frame: its elapsed time is always 1/60 s and its
            // total stays zero, so the 10 s countdown lasts roughly 600 frames.
            var gameTime = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1.0 / 60));
            while (game.Rounds.Count < game.TotalRounds)
            {
                var round = game.GetNextRound();
                foreach (var opponent in opponents)
                {
                    opponent.ResetRound();
                }

                var countdown = new Timer(10);
                while (countdown.Advance(gameTime).Running)
                {
                    foreach (var opponent in opponents)
                    {
                        var move = opponent.GetNextMove(round, gameTime, countdown);
                        if (move != PlayerActions.None)
                        {
                            round.Players[opponent.GetPlayerIndex()].AddAction(move);
                        }
                    }
                }

                var events = round.Process();
                Console.WriteLine();
                Console.WriteLine("Round {0}: ingredient price {1:0.00}, coffee price {2:0.00}", game.Rounds.Count, round.IngredientPrice, round.CoffeePrice);
                foreach (var player in round.Players.Values)
                {
                    // Only the first ActionsUsed slots hold chosen actions, so the unused slots
                    // are left out of the printout.
                    var actions = player.Actions.Take((int)player.ActionsUsed);
                    var happened = events[(int)player.Player.Id].Events.Select(e => string.Format("{0} {1:0.##}", e.Key, e.Value));
                    Console.WriteLine("  {0}: [{1}] -> {2}", player.Player.Id, string.Join(", ", actions), string.Join(", ", happened));
                }

                round.ApplyRoundDifferencesToPlayers();
                foreach (var player in game.Players.Values)
                {
                    Console.WriteLine("  {0}: TotalMoney {1:0.00}, TotalIngredients {2}", player.Id, player.TotalMoney, player.TotalIngredients);
                }
            }
        }
    }
}
