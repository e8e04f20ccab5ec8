// Part of the Android host stand-in: the UI thread's message queue. Work posted to it (await continuations,
// RunOnUiThread, the host's own lifecycle steps) runs when the host pumps, on the thread that calls Start/Execute.
// It also counts the tasks that the UI thread hands to the thread pool (Task.Run …) until they end: like Android's test
// runner, which waits for the AsyncTask pool, the host is not idle while such work runs.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Threading;

namespace Android.Hosting
{
    sealed class HostSyncContext : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback Callback, object State)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
        readonly AutoResetEvent signal = new AutoResetEvent(false);
        int outstanding;
        int backgroundTasks;
        long lastPost = Stopwatch.GetTimestamp();
        volatile bool dead;

        // Set while the host pumps on its thread: Send runs inline there.
        internal Thread PumpThread;

        public int OutstandingOperations => Volatile.Read(ref outstanding);
        public int BackgroundTasks => Volatile.Read(ref backgroundTasks);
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

        static readonly UiThreadTasks uiThreadTasks;

        static HostSyncContext() => uiThreadTasks = new UiThreadTasks();

        sealed class UiThreadTasks : EventListener
        {
            const int TaskScheduled = 7, TaskCompleted = 9;
            readonly ConcurrentDictionary<int, HostSyncContext> running = new ConcurrentDictionary<int, HostSyncContext>();

            protected override void OnEventSourceCreated(EventSource source)
            {
                if (source.Name == "System.Threading.Tasks.TplEventSource")
                    EnableEvents(source, EventLevel.Informational, (EventKeywords)0x42); // Tasks, TaskStops
            }

            protected override void OnEventWritten(EventWrittenEventArgs e)
            {
                if (e.EventId == TaskScheduled && SynchronizationContext.Current is HostSyncContext ctx && Thread.CurrentThread == ctx.PumpThread)
                {
                    if (running.TryAdd((int)e.Payload[e.PayloadNames.IndexOf("TaskID")], ctx))
                        Interlocked.Increment(ref ctx.backgroundTasks);
                }
                else if (e.EventId == TaskCompleted && running.TryRemove((int)e.Payload[e.PayloadNames.IndexOf("TaskID")], out var owner))
                {
                    Interlocked.Decrement(ref owner.backgroundTasks);
                    owner.signal.Set();
                }
            }
        }

        // The app's process ended: what it still posts goes nowhere.
        public void Kill()
        {
            dead = true;
            queue.Clear();
        }
    }
}
