namespace Toolbox.Core.Helpers
{
    /// <summary>
    /// Hands work to the UI thread of the add-in. The add-in only keeps an instance.
    /// </summary>
    public interface IDispatcher
    {
    }

    public class DispatcherWrapper : IDispatcher
    {
    }
}
