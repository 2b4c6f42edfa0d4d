using System.Threading;
using System.Threading.Tasks;

namespace Classes
{
    /// <summary>
    /// A semaphore awaited without blocking the UI thread.
    /// </summary>
    public class AsyncSemaphore
    {
        private readonly SemaphoreSlim semaphore;

        public AsyncSemaphore(int initialCount, int maxCount = int.MaxValue)
        {
            semaphore = new SemaphoreSlim(initialCount, maxCount);
        }

        public Task WaitAsync() => semaphore.WaitAsync();

        /// <summary>Frees one waiter; with throwWhenFull false a release past the maximum count is ignored.</summary>
        public void Release(bool throwWhenFull = true)
        {
            try
            {
                semaphore.Release();
            }
            catch (SemaphoreFullException) when (!throwWhenFull)
            {
            }
        }
    }
}
