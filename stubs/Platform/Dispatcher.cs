// The phone's UI thread, done here by one thread with a queue. It is the dispatcher of every
// bindable object and the SynchronizationContext of that thread, so awaits come back to it as on a
// phone. An exception thrown by queued work would crash the app on a phone: it is kept in Crash and
// printed, never swallowed.
using System.Collections.Concurrent;
using System.Diagnostics;
using Microsoft.Maui.Dispatching;

namespace GymApp.Platform;

public sealed class UiThread : SynchronizationContext, IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> queue = new();
    readonly Thread thread;
    long lastActivity = Environment.TickCount64;
    int running;
    int requests;

    public UiThread()
    {
        thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
        thread.Start();
        // The UI thread waits on requests, as the app does: enough pool threads keep them moving.
        ThreadPool.GetMinThreads(out var workers, out var io);
        ThreadPool.SetMinThreads(Math.Max(workers, 16), Math.Max(io, 16));
        // The app is not idle while one of its HTTP requests is on the way.
        DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(new Observer<KeyValuePair<string, object>>(e =>
                {
                    if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                        Interlocked.Increment(ref requests);
                    else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                    {
                        Interlocked.Decrement(ref requests);
                        Interlocked.Exchange(ref lastActivity, Environment.TickCount64);
                    }
                }));
        }));
    }

    sealed class Observer<T>(Action<T> next) : IObserver<T>
    {
        public void OnNext(T value) => next(value);
        public void OnError(Exception error) { }
        public void OnCompleted() { }
    }

    /// <summary>The first exception that escaped queued work, if any.</summary>
    public Exception Crash { get; internal set; }

    public bool IsDispatchRequired => Thread.CurrentThread != thread;

    public IDispatcher GetForCurrentThread() => this;

    public bool Dispatch(Action action)
    {
        queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        _ = Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    public override void Post(SendOrPostCallback d, object state) => Dispatch(() => d(state));

    public override void Send(SendOrPostCallback d, object state) => Invoke(() => d(state));

    /// <summary>Runs the function on the UI thread and waits for its result.</summary>
    public T Invoke<T>(Func<T> function)
    {
        if (!IsDispatchRequired)
            return function();
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Dispatch(() =>
        {
            try { done.SetResult(function()); }
            catch (Exception ex) { done.SetException(ex); }
        });
        return done.Task.GetAwaiter().GetResult();
    }

    public void Invoke(Action action) => Invoke(() => { action(); return true; });

    /// <summary>
    /// Waits until no work has run on the UI thread, no request has been on the way and no work
    /// has waited for a pool thread for the quiet period (timer ticks aside), or until the limit
    /// passes.
    /// </summary>
    public void WaitForIdle(int quietMilliseconds = 800, int limitMilliseconds = 20000)
    {
        var limit = Environment.TickCount64 + limitMilliseconds;
        while (Environment.TickCount64 < limit)
        {
            if (queue.Count == 0 && Volatile.Read(ref running) == 0 && Volatile.Read(ref requests) == 0 && ThreadPool.PendingWorkItemCount == 0 &&
                Environment.TickCount64 - Interlocked.Read(ref lastActivity) >= quietMilliseconds)
                return;
            Thread.Sleep(20);
        }
    }

    void Loop()
    {
        SetSynchronizationContext(this);
        foreach (var action in queue.GetConsumingEnumerable())
        {
            Volatile.Write(ref running, 1);
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Crash ??= ex;
                Console.Error.WriteLine($"CRASH on the UI thread: {ex}");
            }
            finally
            {
                Volatile.Write(ref running, 0);
                if (action.Target is not UiTimer)
                    Interlocked.Exchange(ref lastActivity, Environment.TickCount64);
            }
        }
    }

    sealed class UiTimer(UiThread owner) : IDispatcherTimer
    {
        Timer timer;

        public TimeSpan Interval { get; set; } = TimeSpan.FromSeconds(1);

        public bool IsRepeating { get; set; } = true;

        public bool IsRunning => timer != null;

        public event EventHandler Tick;

        public void Start()
        {
            Stop();
            timer = new Timer(_ => owner.Dispatch(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }

        void OnTick()
        {
            if (timer == null)
                return;
            if (!IsRepeating)
                Stop();
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
