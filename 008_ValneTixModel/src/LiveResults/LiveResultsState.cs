/*
 * Lists the states that live results uploading can be in.
 */
namespace ValneTix.Model.LiveResults
{
    public enum LiveResultsState
    {
        Idle,
        Uploading,
        Error,
    }
}
