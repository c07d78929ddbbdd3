/*
 * Declares storage of update states keyed by request, with read, save and clear; UpdateStateStore
 * clears a state by saving null.
 */
namespace AccountRight.UpdateServices.Model
{
    public interface IUpdateStateStore
    {
        UpdateState GetState(UpdateRequest key);
        void SaveState(UpdateRequest key, UpdateState updateState);
        void ClearState(UpdateRequest key);
    }
}
