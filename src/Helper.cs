/*
 * Maps a seat to the action that sabotages it.
 */
using Microsoft.Xna.Framework;

namespace GameEngine
{
    public static class Helper
    {
        public static PlayerActions ConvertToSabotagePlayerActions(PlayerIndex playerIndex)
        {
            switch (playerIndex)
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
            // Any value other than the four seats throws, so callers must pass a seat from One to
            // Four.
            throw new System.Exception("Invalid Player to Sabotage!");
        }
    }
}
