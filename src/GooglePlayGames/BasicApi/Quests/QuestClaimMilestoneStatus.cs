/*
 * Outcome of claiming a milestone: Success is 0, and codes 1 to 6 cover bad input, internal error,
 * authorization, timeout, already claimed and failed claims.
 */
namespace GooglePlayGames.BasicApi.Quests
{
    public enum QuestClaimMilestoneStatus
    {
        Success = 0,
        BadInput = 1,
        InternalError = 2,
        NotAuthorized = 3,
        Timeout = 4,
        MilestoneAlreadyClaimed = 5,
        MilestoneClaimFailed = 6
    }
}
