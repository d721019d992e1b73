/*
 * A single round: prices drawn when it is created, a PlayerRound for each player, and the hand-off
 * to the rules. Process scores the round, and ApplyRoundDifferencesToPlayers must follow it to
 * write the results into the players.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GameEngine
{
    public class Round
    {
        private RulesManager rulesManager;

        public decimal CoffeePrice { get; private set; }
        public decimal IngredientPrice { get; private set; }
        public bool IsFinished { get; private set; }
        public Dictionary<PlayerIndex, PlayerRound> Players { get; private set; }

        internal Round(RulesManager rulesManager, Dictionary<PlayerIndex, Player> players)
        {
            IsFinished = false;
            this.rulesManager = rulesManager;

            // The ingredient price is drawn before the coffee price; swapping them changes which
            // draw a seed gives each price.
            IngredientPrice = rulesManager.GetNextRoundIngredientPrice();
            CoffeePrice = rulesManager.GetNextRoundCoffeePrice();

            Players = new Dictionary<PlayerIndex, PlayerRound>(players.Count);
            foreach (var player in players)
            {
                Players.Add(player.Key, new PlayerRound(player.Value, RulesManager.NumActionsToStart));
            }
        }

        public PlayerEvent[] Process()
        {
            IsFinished = true;
            return rulesManager.ProcessRound(this);
        }

        public void ApplyRoundDifferencesToPlayers()
        {
            // Seats are looked up as 0 to Count-1, so players must fill seats from One upward
            // without gaps.
            for (int i = 0; i < Players.Count; i++)
                Players[(PlayerIndex)i].ApplyRoundDifferencesToPlayer();
        }
    }
}
