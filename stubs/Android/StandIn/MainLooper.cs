// Stand-in for Android's main looper: the main thread's message queue with its SynchronizationContext,
// worker threads for services, and what "idle" means (no message queued, no async void method of the main
// thread still running, no HTTP request in flight).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace AndroidStandIn
{
    internal sealed class MainLooper : SynchronizationContext
    {
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(25);
        readonly object _gate = new object();
        readonly Queue<Action> _queue = new Queue<Action>();
        int _operations;

        internal Thread Thread = Thread.CurrentThread;
        internal bool IsMainThread => Thread.CurrentThread == Thread;
        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));
        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted()
        {
            lock (_gate)
            {
                _operations++;
            }
        }

        public override void OperationCompleted()
        {
            lock (_gate)
            {
                _operations--;
                Monitor.PulseAll(_gate);
            }
        }

        internal void Enqueue(Action action)
        {
            lock (_gate)
            {
                _queue.Enqueue(action);
                Monitor.PulseAll(_gate);
            }
        }

        internal void Pulse()
        {
            lock (_gate)
            {
                Monitor.PulseAll(_gate);
            }
        }

        /// <summary>Runs queued messages on the calling thread, which becomes the main thread, until idle or timeout.</summary>
        internal bool RunUntilIdle(TimeSpan timeout)
        {
            Thread = Thread.CurrentThread;
            var previous = Current;
            SetSynchronizationContext(this);
            var deadline = DateTime.UtcNow + timeout;
            try
            {
                while (true)
                {
                    Action next;
                    lock (_gate)
                    {
                        while (_queue.Count == 0)
                        {
                            var left = deadline - DateTime.UtcNow;
                            if (left <= TimeSpan.Zero)
                            {
                                return false;
                            }
                            bool busy = _operations > 0 || HttpWatch.InFlight > 0;
                            // A real looper runs forever, whereas this one returns true once 25 ms
                            // pass with an empty queue, no pending async operation and no HTTP
                            // request in flight. It returns false when the timeout runs out first.
                            if (!Monitor.Wait(_gate, busy || left < Quiet ? left : Quiet) && !busy && _queue.Count == 0)
                            {
                                return true;
                            }
                        }
                        next = _queue.Dequeue();
                    }
                    try
                    {
                        next();
                    }
                    catch (Exception e)
                    {
                        // An exception from a message is recorded with Phone.Crash and the loop
                        // goes on, whereas on Android an uncaught exception on the main thread
                        // ends the process.
                        Phone.Crash(e);
                    }
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }

    /// <summary>The context of service worker threads: continuations go to the thread pool, crashes are recorded.</summary>
    internal sealed class WorkerContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => ThreadPool.QueueUserWorkItem(_ =>
        {
            SetSynchronizationContext(this);
            try
            {
                d(state);
            }
            catch (Exception e)
            {
                // A worker's exception is recorded instead of ending the process as an uncaught
                // exception on an Android background thread would.
                Phone.Crash(e);
            }
        });

        public override SynchronizationContext CreateCopy() => this;
    }

    /// <summary>Counts the HTTP requests in flight in the process, from System.Net.Http's diagnostics.</summary>
    internal sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int _inFlight;
        internal static int InFlight => Volatile.Read(ref _inFlight);
        internal static void Start() => DiagnosticListener.AllListeners.Subscribe(new HttpWatch());

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
            {
                listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut"));
            }
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key.EndsWith(".Start"))
            {
                Interlocked.Increment(ref _inFlight);
            }
            else if (e.Key.EndsWith(".Stop") && Interlocked.Decrement(ref _inFlight) < 0)
            {
                Interlocked.Exchange(ref _inFlight, 0);
            }
            Phone.Looper?.Pulse();
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
