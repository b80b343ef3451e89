/*
 * Declares an interface to query open status, change status, and set or get an animation duration.
 */
namespace UITween
{

    public interface IAniamtionPartProxy
    {
        bool IsObjectOpened();
        void ChangeStatus();
        void SetAniamtioDuration(float duration);
        float GetAnimationDuration();
    }
}
