/*
 * Result of the save selection screen: positive for a selection or a user close, negative for
 * errors.
 */
namespace GooglePlayGames.BasicApi.SavedGame
{
    public enum SelectUIStatus
    {
        SavedGameSelected = 1,
        UserClosedUI = 2,
        InternalError = -1,
        TimeoutError = -2,
        AuthenticationError = -3,
        BadInputError = -4
    }
}
