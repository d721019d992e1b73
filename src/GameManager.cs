/*
 * Owns the persistent players and the list of rounds, and hands out new rounds. All rounds share
 * one seeded Random through the RulesManager, so a given seed reproduces the same draws for the
 * same sequence of calls.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GameEngine
{
    public class GameManager
    {
        private RulesManager rulesManager;
        private Random random;

        public uint TotalRounds { get; private set; }
        public Dictionary<PlayerIndex, Player> Players { get; private set; }
        public List<Round> Rounds { get; private set; }

        public GameManager(uint totalRounds, int randomSeed)
        {
            TotalRounds = totalRounds;
            random = new Random(randomSeed);

            rulesManager = new RulesManager(random);

            Rounds = new List<Round>((int)totalRounds);
            Players = new Dictionary<PlayerIndex, Player>(4);
        }

        public void AddPlayer(PlayerIndex playerIndex)
        {
            // Players can join only before the first round exists. A repeated index throws from
            // Dictionary.Add.
            if(Rounds.Count == 0)
                Players.Add(playerIndex, new Player(playerIndex));
            else
                throw new Exception(String.Format("Cannot add player at round {0}.", Rounds.Count));
        }
        public Round GetNextRound()
        {
            var round = new Round(rulesManager, Players);

            Rounds.Add(round);
            
            return round;
        }
    }
}
