/*
 * Totals kept across rounds. Each round's PlayerRound adds its profit and ingredient change to
 * them.
 */
using Microsoft.Xna.Framework;

namespace GameEngine
{
    public class Player
    {
        public decimal TotalMoney { get; set; }
        public uint TotalIngredients { get; set; }
        public PlayerIndex Id { get; private set; }

        public Player(PlayerIndex id)
        {
            Id = id;
        }
    }
}
