// Stand-in for Prism (Prism.Interactivity.InteractionRequest): lets a view model ask its view for an interaction.
using System;

namespace Prism.Interactivity.InteractionRequest
{
    /// <summary>A plain notification context.</summary>
    public class Notification
    {
    }

    /// <summary>Arguments of <see cref="InteractionRequest{T}.Raised"/>.</summary>
    public class InteractionRequestedEventArgs : EventArgs
    {
        /// <summary>Creates the arguments with the given context.</summary>
        public InteractionRequestedEventArgs(object context)
        {
            Context = context;
        }

        /// <summary>The context passed to Raise.</summary>
        public object Context { get; }
    }

    /// <summary>A request that the view handles through <see cref="Raised"/>.</summary>
    public class InteractionRequest<T>
    {
        /// <summary>Raised when the interaction is requested.</summary>
        public event EventHandler<InteractionRequestedEventArgs> Raised;

        /// <summary>Requests the interaction with <paramref name="context"/>.</summary>
        public void Raise(T context)
        {
            Raised?.Invoke(this, new InteractionRequestedEventArgs(context));
        }
    }
}
