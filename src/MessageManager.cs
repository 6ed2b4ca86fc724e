using System;

/// <summary>
/// Holds the handler that shows two-choice messages.
/// </summary>
public class MessageManager
{
    public class TwoChoiceMessage
    {
        public string Message;
        public string ChoiceATitle;
        public string ChoiceBTitle;
        public Action ChoiceAAction;
        public Action ChoiceBAction;
    }

    public ITwoChoiceMessageHandler CurrentTwoChoiceMessageHandler { get; private set; }

    public void SetCurrentTwoChoiceMessageHandler(ITwoChoiceMessageHandler handler)
    {
        CurrentTwoChoiceMessageHandler = handler;
    }

    /// <summary>
    /// Clears the handler only while it is the current one.
    /// </summary>
    public void DropCurrentTwoChoiceMessageHandler(ITwoChoiceMessageHandler handler)
    {
        if (CurrentTwoChoiceMessageHandler == handler) CurrentTwoChoiceMessageHandler = null;
    }
}
