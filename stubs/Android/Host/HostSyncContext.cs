// Part of the Android host stand-in: the UI thread's message queue. Work posted to it (await continuations,
// RunOnUiThread, the host's own lifecycle steps) runs when the host pumps, on the thread that calls Start/Execute.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace Android.Hosting
{
    sealed class HostSyncContext : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback Callback, object State)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
        readonly AutoResetEvent signal = new AutoResetEvent(false);
        int outstanding;
        long lastPost = Stopwatch.GetTimestamp();
        volatile bool dead;

        // Set while the host pumps on its thread: Send runs inline there.
        internal Thread PumpThread;

        public int OutstandingOperations => Volatile.Read(ref outstanding);
        public TimeSpan SinceLastPost => Stopwatch.GetElapsedTime(Interlocked.Read(ref lastPost));

        public override void Post(SendOrPostCallback d, object state)
        {
            if (dead) return;
            queue.Enqueue((d, state));
            Interlocked.Exchange(ref lastPost, Stopwatch.GetTimestamp());
            signal.Set();
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == PumpThread)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            Post(s =>
            {
                try { d(s); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            }, state);
            done.Wait();
            if (error != null) throw new System.Reflection.TargetInvocationException(error);
        }

        public override void OperationStarted() => Interlocked.Increment(ref outstanding);

        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref outstanding);
            signal.Set();
        }

        public override SynchronizationContext CreateCopy() => this;

        public bool TryTake(out (SendOrPostCallback Callback, object State) work) => queue.TryDequeue(out work);
        public void WaitForWork(int milliseconds) => signal.WaitOne(milliseconds);

        // The app's process ended: what it still posts goes nowhere.
        public void Kill()
        {
            dead = true;
            queue.Clear();
        }
    }
}
