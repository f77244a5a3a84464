/*
 * Extension helpers race a task against a delay to detect a timeout, and a stop helper ends a
 * timer.
 */
using System;
using System.Threading.Tasks;

namespace SmartHome.Timers
{
    internal static class TimerUtil
    {
        public static async Task AwaitWithTimeout(this Task task, TimeSpan timeout, Action success, Action error) 
        {
            // A timeout does not cancel the raced task, so it keeps running after error is called.
            if (await Task.WhenAny(task, Task.Delay(timeout)) == task)
            {
                success();
            }
            else
            {
                error();
            }
        }

        public static async Task<bool> AwaitWithTimeout(this Task task, TimeSpan timeout) =>
            await Task.WhenAny(task, Task.Delay(timeout)) == task;

        public static void Stop(Timer timer)
        {
            try
            {
                // Cancel comes before Dispose, and any exception from either is swallowed.
                timer?.Cancel();
                timer?.Dispose();
            }
            catch { }
        }
    }
}
