/// <summary>
/// Shows MessageManager's two-choice messages and reports whether one is showing or finished.
/// </summary>
public interface ITwoChoiceMessageHandler
{
    void ShowMessage(MessageManager.TwoChoiceMessage message);
    bool IsFinish();
    bool IsShowing();
}
