using System;

namespace Toolbox.Core.Events
{
    /// <summary>
    /// Sent with ActiveRepositoryChanged: true when a model was opened or created, false when it
    /// was closed.
    /// </summary>
    public class ActiveRepositoryChangedEventArgs : EventArgs
    {
        public bool IsOpen { get; }

        public ActiveRepositoryChangedEventArgs(bool isOpen)
        {
            IsOpen = isOpen;
        }
    }
}
