/*
 * Contract for a layer whose timer can be started and reset.
 */
namespace DrareRa.ScreenController
{
    public interface ITimeLayer
    {
        void StartTimer();
        void ResetTimer();
    }
}
