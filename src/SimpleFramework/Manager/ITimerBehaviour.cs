/*
 * Declares an interface whose only member is the parameterless method TimerUpdate.
 */
namespace SimpleFramework.Manager
{
    public interface ITimerBehaviour
    {
        void TimerUpdate();
    }
}
