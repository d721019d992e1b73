/*
 * Event lists the outcomes a round reports; PlayerActions lists the moves a player can queue.
 */
namespace GameEngine
{
    public enum Event
    {
        IngredientsBought = 0,
        EmployeeHired,
        SabotageInsuranceCovered,
        SabotageEmployeeLost,
        SabotageIngredientLost,
        MoneyEarned
    }

    public enum PlayerActions
    {
        /// <summary>
        /// Values 1 to 3 are building actions and 4 to 7 sabotage seats One to Four. The random AI
        /// relies on these numbers.
        /// </summary>
        None = 0,
        BuyIngredients = 1,
        HireEmployees,
        Insure,
        //End of BuildingActions
        SabotagePlayer1,
        SabotagePlayer2,
        SabotagePlayer3,
        SabotagePlayer4
    }
}
