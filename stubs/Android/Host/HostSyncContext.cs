// Part of the Android host stand-in: the UI thread's message queue. Work posted to it (await continuations,
// RunOnUiThread, the host's own lifecycle steps) runs when the host pumps, on the thread that calls Start/Execute.
// It also counts the tasks that the UI thread hands to the thread pool (Task.Run …) and the async methods it starts
// (an HTTP request awaited by the app …) until they end: like Android's test runner, which waits for the AsyncTask
// pool, the host is not idle while such work runs.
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
        int asyncMethods;
        long lastPost = Stopwatch.GetTimestamp();
        volatile bool dead;

        // Set while the host pumps on its thread: Send runs inline there.
        internal Thread PumpThread;

        public int OutstandingOperations => Volatile.Read(ref outstanding);
        public int BackgroundTasks => Volatile.Read(ref backgroundTasks);
        public int AsyncMethods => Volatile.Read(ref asyncMethods);
        public TimeSpan SinceLastPost => Stopwatch.GetElapsedTime(Interlocked.Read(ref lastPost));

        public override void Post(SendOrPostCallback d, object state)
        {
            if (dead) return;
            queue.Enqueue((d, state));
            Interlocked.Exchange(ref lastPost, Stopwatch.GetTimestamp());
            signal.Set();
        }

        /// <summary>
        /// Returns itself, where the base SynchronizationContext returns a new one, so every copy
        /// shares this queue and these counters.
        /// </summary>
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
            // The callback's exception comes back wrapped in TargetInvocationException, whereas
            // the base Send runs the callback on the calling thread and lets its exception pass
            // unchanged.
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
            const int TaskScheduled = 7, TaskCompleted = 9, AsyncMethodBegin = 14, AsyncMethodEnd = 15;
            readonly ConcurrentDictionary<int, (HostSyncContext Owner, bool AsyncMethod)> running = new ConcurrentDictionary<int, (HostSyncContext, bool)>();

            protected override void OnEventSourceCreated(EventSource source)
            {
                if (source.Name == "System.Threading.Tasks.TplEventSource")
                    EnableEvents(source, EventLevel.Informational, (EventKeywords)0x4A); // Tasks, AsyncCausalityOperation, TaskStops
            }

            protected override void OnEventWritten(EventWrittenEventArgs e)
            {
                bool asyncMethod = e.EventId == AsyncMethodBegin && ((string)e.Payload[e.PayloadNames.IndexOf("OperationName")]).StartsWith("Async:");
                if ((e.EventId == TaskScheduled || asyncMethod) && SynchronizationContext.Current is HostSyncContext ctx && Thread.CurrentThread == ctx.PumpThread)
                {
                    if (running.TryAdd((int)e.Payload[e.PayloadNames.IndexOf("TaskID")], (ctx, asyncMethod)))
                        Interlocked.Increment(ref asyncMethod ? ref ctx.asyncMethods : ref ctx.backgroundTasks);
                }
                else if ((e.EventId == TaskCompleted || e.EventId == AsyncMethodEnd) && running.TryRemove((int)e.Payload[e.PayloadNames.IndexOf("TaskID")], out var task))
                {
                    Interlocked.Decrement(ref task.AsyncMethod ? ref task.Owner.asyncMethods : ref task.Owner.backgroundTasks);
                    // The task's continuations are posted right after this event: the quiet period starts again.
                    Interlocked.Exchange(ref task.Owner.lastPost, Stopwatch.GetTimestamp());
                    task.Owner.signal.Set();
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
