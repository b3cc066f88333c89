using System.Threading.Tasks;

namespace LORRIRIA.Helper_Classes
{
    /// <summary>
    /// Runs work on the UI thread from other threads.
    /// </summary>
    public static class UITaskFactoryHelper
    {
        /// <summary>Starts tasks on the UI thread once <see cref="Start"/> was called there.</summary>
        public static TaskFactory UIFactory { get; private set; } = Task.Factory;

        /// <summary>Called on the UI thread when the program starts.</summary>
        public static void Start()
        {
            UIFactory = new TaskFactory(TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
