/*
 * Declares starting an update run from a request and finishing it with a context object that
 * yields update information.
 */
namespace AccountRight.UpdateServices
{
    public interface IUpdateOrchestrator
    {
        void Start(UpdateRequest request);

        IUpdateInfo Finish(object updateContext);
    }
}
