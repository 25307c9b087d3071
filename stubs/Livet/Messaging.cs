// Stand-in for the Livet MVVM library's messaging (no registry serves it here): only the members
// that LivetDecoderApp calls, written from those calls.
using System;

namespace Livet.Messaging
{
    /// <summary>
    /// A message from a view model to its view, told apart by its key.
    /// </summary>
    public class InteractionMessage
    {
        public InteractionMessage(string messageKey)
        {
            MessageKey = messageKey;
        }

        public string MessageKey { get; private set; }
    }

    public class InteractionMessageRaisedEventArgs : EventArgs
    {
        public InteractionMessageRaisedEventArgs(InteractionMessage message)
        {
            Message = message;
        }

        public InteractionMessage Message { get; private set; }
    }

    /// <summary>
    /// Hands each raised message to the views that listen to Raised.
    /// </summary>
    public class InteractionMessenger
    {
        public event EventHandler<InteractionMessageRaisedEventArgs> Raised;

        public void Raise(InteractionMessage message)
        {
            if (message == null)
                throw new ArgumentNullException("message");
            var handler = Raised;
            if (handler != null)
                handler(this, new InteractionMessageRaisedEventArgs(message));
        }
    }

    /// <summary>
    /// Asks the view to show another view for the given view model.
    /// </summary>
    public class TransitionMessage : InteractionMessage
    {
        public TransitionMessage(ViewModel transitionViewModel, string messageKey) : base(messageKey)
        {
            TransitionViewModel = transitionViewModel;
        }

        public ViewModel TransitionViewModel { get; private set; }
    }

    /// <summary>
    /// Asks the view to show a message to the user.
    /// </summary>
    public class InformationMessage : InteractionMessage
    {
        public InformationMessage(string text, string caption, string messageKey) : base(messageKey)
        {
            Text = text;
            Caption = caption;
        }

        public string Text { get; private set; }

        public string Caption { get; private set; }
    }
}

namespace Livet.Messaging.Windows
{
    /// <summary>
    /// Asks the view to close its window.
    /// </summary>
    public class WindowActionMessage : InteractionMessage
    {
        public WindowActionMessage(string messageKey) : base(messageKey)
        {
        }
    }
}
