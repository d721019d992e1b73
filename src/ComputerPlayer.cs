/*
 * Computer players that hand out one action per think delay. The game loop calls GetNextMove each
 * frame. It yields None while the think timer runs, then asks the subclass's CalculateNextMove for
 * a real action and starts a new delay. A fresh timer is stopped, so the first call yields a move
 * at once unless ResetRound has already started a delay.
 */
using System;
using Microsoft.Xna.Framework;

namespace GameEngine
{
    public interface IComputerPlayer
    {
        PlayerIndex GetPlayerIndex();
        PlayerActions GetNextMove(Round round, GameTime gameTime, Timer countDownTimer);
        void ResetRound();
    }

    public abstract class ComputerPlayer : IComputerPlayer
    {
        private const float MinThinkTime = 1.0f;
        private const float MaxThinkTime = 5.0f;

        protected Player Player { get; private set; }
        protected Timer inputTimer;
        /// <summary>
        /// The Random passed in drives both the think delays and the subclasses' choices.
        /// </summary>
        protected Random random;

        public ComputerPlayer(Player player, Random random)
        {
            Player = player;
            inputTimer = new Timer();
            this.random = random;
        }

        /// <summary>
        /// Next(0, 2) returns 0 or 1, so each AI kind is picked with even chance.
        /// </summary>
        public static IComputerPlayer GetComputerPlayer(Player player, Random random)
        {
            var computerType = random.Next(0, 2);
            if (computerType == 0)
                return new ComputerPlayerBasicAI(player, random);
            else
                return new ComputerPlayerRandomAI(player, random);
        }

        public PlayerActions GetNextMove(Round round, GameTime gameTime, Timer countDownTimer)
        {
            var action = PlayerActions.None;
            // While the countdown runs, any remaining delay over one second is cut to half a
            // second, so a pending move comes out quickly. A stopped timer has 0 left and is left
            // alone.
            if (countDownTimer.Running && inputTimer.TimeRemaining > 1.0)
            {
                inputTimer.Start(0.5);
            }
            if (!inputTimer.Advance(gameTime).Running)
            {
                action = CalculateNextMove(round);
                // The think delay is uniform in [1, 5) seconds. For example, NextDouble() = 0.5
                // gives 0.5 * 4 + 1 = 3 seconds.
                inputTimer.Start((random.NextDouble() * (MaxThinkTime - MinThinkTime)) + MinThinkTime);
            }
            return action;
        }

        protected abstract PlayerActions CalculateNextMove(Round round);

        public PlayerIndex GetPlayerIndex()
        {
            return Player.Id;
        }

        public void ResetRound()
        {
            inputTimer.Start((random.NextDouble() * (MaxThinkTime - MinThinkTime)) + MinThinkTime);
        }
    }

    public class ComputerPlayerRandomAI : ComputerPlayer
    {
        public ComputerPlayerRandomAI(Player player, Random random) : base(player, random)
        { 
        }

        protected override PlayerActions CalculateNextMove(Round round)
        {
            // Next(1, 5) gives 1 to 4: the three building action values, or 4 for sabotage, each a
            // quarter of the time.
            int randNum = random.Next(1, 5);
            switch (randNum)
            {
                case (int)PlayerActions.BuyIngredients:
                case (int)PlayerActions.HireEmployees:
                case (int)PlayerActions.Insure:
                    return (PlayerActions)randNum;
                case 4:
                    return PickRandomSabotage(round);
                default:
                    return (PlayerActions)random.Next(1, Enum.GetValues(typeof(PlayerActions)).Length);
            }
        }

        protected PlayerActions PickRandomSabotage(Round round)
        {
            // Draws a seat of this round, rerolled until it differs from this player's own.
            var playerToSabotage = (PlayerIndex)random.Next(0, round.Players.Count);
            while (playerToSabotage == this.Player.Id)
            {
                playerToSabotage = (PlayerIndex)random.Next(0, round.Players.Count);
            }

            return Helper.ConvertToSabotagePlayerActions(playerToSabotage);
        }
    }
}
