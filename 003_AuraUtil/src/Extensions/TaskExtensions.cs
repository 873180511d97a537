/*
 * Waits for a task for at most the timeout. If the delay finishes first, it returns default while
 * the task keeps running.
 */
namespace Aura.Util.Extensions;

public static class TaskExtensions
{
    public static async Task<T> WithTimeout<T>(this Task<T> task, TimeSpan timeout)
    {
        var timeoutTask = Task.Delay(timeout);
        var completedTask = await Task.WhenAny(timeoutTask, task);

        if (completedTask == timeoutTask)
        {
            return default!;
        }

        // The task is complete here, so a faulted task's exception surfaces through Result wrapped
        // in an AggregateException.
        return task.Result;
    }
}
