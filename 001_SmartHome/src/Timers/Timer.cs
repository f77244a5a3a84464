/*
 * Runs a callback with its state once after a due time and then once per period until cancelled,
 * using its own token to stop both the first wait and the loop. Disposing the timer cancels the
 * token, which also ends a one-time run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SmartHome.Timers
{
    internal sealed class Timer : CancellationTokenSource
    {
        internal Timer(Action<object> callback, object state, int millisecondsDueTime, int millisecondsPeriod, bool oneTimeRun = false, bool waitForCallbackBeforeNextPeriod = false)
        {
            // The continuation runs only if the due-time delay completes, so cancelling before
            // then means the callback never fires. The callback and state reach it as the state
            // tuple.
            Task.Delay(millisecondsDueTime, Token).ContinueWith(async (t, s) =>
            {
                var tuple = (Tuple<Action<object>, object>)s;

                while (!IsCancellationRequested)
                {
                    if (waitForCallbackBeforeNextPeriod)
                    {
                        tuple.Item1(tuple.Item2);
                    }
                    else
                    {
                        // This is not awaited, so the next period starts counting at once and slow
                        // callbacks may overlap.
                        Task.Run(() => tuple.Item1(tuple.Item2));
                    }

                    if (oneTimeRun)
                    {
                        // This cancels the token, so the loop ends after this single run.
                        Dispose(true);
                    }
                    else
                    {
                        // Cancelling during this wait throws here and ends the loop without
                        // reaching the loop check.
                        await Task.Delay(millisecondsPeriod, Token).ConfigureAwait(false);
                    }
                }
            }, Tuple.Create(callback, state),
            CancellationToken.None,
            TaskContinuationOptions.ExecuteSynchronously | TaskContinuationOptions.OnlyOnRanToCompletion,
            TaskScheduler.Default);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Cancel();
            }

            base.Dispose(disposing);
        }
    }
}
