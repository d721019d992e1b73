/*
 * Collects one player's round outcomes, summing the values for each event kind.
 */
using System.Collections.Generic;

namespace GameEngine
{
    public class PlayerEvent
    {
        public PlayerRound Player { get; private set; }
        public Dictionary<Event, decimal> Events { get; private set; }

        public PlayerEvent(PlayerRound player)
        {
            Player = player;
            Events = new Dictionary<Event, decimal>();
        }

        public void AddEvent(Event eventHappened, decimal value)
        {
            // Repeated events add up. For example, expenses of -360 then a profit of 750 under
            // MoneyEarned leave 390.
            if (Events.ContainsKey(eventHappened))
            {
                Events[eventHappened] += value;
            }
            else
            {
                Events.Add(eventHappened, value);
            }
        }
    }
}
