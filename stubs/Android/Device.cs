// Stand-in for the device that runs the app (no Android type): the UI thread's loop, the activities on
// the screen, the open dialog, and what the app shows outside its screen (toasts, notifications,
// widgets, clipboard). The device program (stubs/Device) and tests drive the app through it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Android.StandIn
{
    /// <summary>The UI thread: a single-threaded SynchronizationContext whose queue the device loop runs.</summary>
    public sealed class UiLoop : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback, object)> queue = new();
        private int threadId = -1;

        public bool IsOnLoop => Environment.CurrentManagedThreadId == threadId;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsOnLoop) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
            done.Wait();
            if (error != null) throw error;
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Makes the calling thread the UI thread.</summary>
        public void Attach()
        {
            threadId = Environment.CurrentManagedThreadId;
            SetSynchronizationContext(this);
        }

        /// <summary>Runs queued work until the queue is empty (or timeout passes with work still arriving).</summary>
        public void RunPending(int maxMilliseconds = 2000)
        {
            if (threadId == -1) Attach();
            var end = DateTime.UtcNow.AddMilliseconds(maxMilliseconds);
            while (queue.TryTake(out var item, 50))
            {
                Run(item);
                if (DateTime.UtcNow > end) break;
            }
        }

        /// <summary>Runs queued work on the calling thread until the token is cancelled.</summary>
        public void Run(CancellationToken token)
        {
            Attach();
            try
            {
                while (!token.IsCancellationRequested)
                    if (queue.TryTake(out var item, Timeout.Infinite, token)) Run(item);
            }
            catch (OperationCanceledException) { }
        }

        private static void Run((SendOrPostCallback, object) item)
        {
            try { item.Item1(item.Item2); }
            catch (Exception e) { Console.Error.WriteLine("UI thread: " + e); }
        }
    }

    public static class Device
    {
        public static UiLoop MainLoop { get; } = new UiLoop();

        /// <summary>Activities started and not finished, the top one last.</summary>
        public static List<Android.App.Activity> Activities { get; } = new();

        public static Android.App.Activity CurrentActivity => Activities.LastOrDefault();

        /// <summary>The open dialog, if any (the last shown that is not dismissed).</summary>
        public static List<Android.App.Dialog> Dialogs { get; } = new();

        public static Android.App.Dialog OpenDialog => Dialogs.LastOrDefault();

        public static List<string> Toasts { get; } = new();

        /// <summary>Posted notifications by id.</summary>
        public static Dictionary<int, Android.App.Notification> Notifications { get; } = new();

        /// <summary>The last views each widget id was given.</summary>
        public static Dictionary<int, Android.Widget.RemoteViews> Widgets { get; } = new();

        public static string ClipboardText { get; set; }


        /// <summary>Runs an action on the UI thread (inline when already there).</summary>
        public static void RunOnUi(Action action)
        {
            if (MainLoop.IsOnLoop || SynchronizationContext.Current == MainLoop) action();
            else MainLoop.Post(_ => action(), null);
        }

        /// <summary>Starts an activity as Android does for a launcher icon.</summary>
        public static Android.App.Activity Launch(Type activityType, Android.Content.Intent intent = null)
        {
            intent ??= new Android.Content.Intent(Android.App.Application.Context, activityType);
            return Android.App.Activity.Start(null, intent, -1);
        }

        /// <summary>The Android back key: dismisses the open dialog, else backs the top activity.</summary>
        public static void Back()
        {
            var dialog = OpenDialog;
            if (dialog != null) { dialog.Cancel(); return; }
            CurrentActivity?.OnBackPressed();
        }
    }
}
