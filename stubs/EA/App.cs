// Stand-in for the EA host's App object (the running host, giving the open repository).
namespace EA
{
    /// <summary>The host application; made by the host program around its repository.</summary>
    public class App
    {
        public App(Repository repository) { Repository = repository; }

        /// <summary>The repository the host has open.</summary>
        public Repository Repository { get; }
    }
}
