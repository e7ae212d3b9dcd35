// Stand-in for the outside library Awesome.Worker (not served): a named worker whose timer calls Elapsed every interval.
using System;
using System.Threading;
using Serilog;

namespace Awesome.Worker.Base
{
    public abstract class BaseWorker : IDisposable
    {
        private readonly TimeSpan _interval;
        private readonly Timer _timer;
        private bool _disposed;

        protected BaseWorker(string name, TimeSpan interval, bool autoStart, ILogger logger)
        {
            _interval = interval;
            _timer = new Timer(OnTimer);
            Logger = logger;

            if (autoStart) Start();
        }

        protected ILogger Logger { get; }

        public abstract void Elapsed();

        public void Start()
        {
            lock (_timer)
            {
                if (!_disposed) _timer.Change(_interval, Timeout.InfiniteTimeSpan);
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            lock (_timer)
            {
                _disposed = true;
                _timer.Dispose();
            }
        }

        private void OnTimer(object state)
        {
            Elapsed();
            Start();
        }
    }
}
