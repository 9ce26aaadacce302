using System;
using System.Threading;

namespace CheckIn
{
    /// <summary>
    /// Takes a lock for a using block, or throws TimeoutException when the wait runs out.
    /// </summary>
    public sealed class TimedLock : IDisposable
    {
        readonly object m_target;

        public TimedLock(object target, TimeSpan timeout)
        {
            if (!Monitor.TryEnter(target, timeout))
                throw new TimeoutException("Timed out waiting for lock");
            m_target = target;
        }

        public void Dispose()
        {
            Monitor.Exit(m_target);
        }
    }
}
