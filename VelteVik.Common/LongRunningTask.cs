namespace VelteVik.Common
{
    using System;
    using System.Threading.Tasks;

    public static class LongRunningTask
    {
        public static bool RevertToNormalTask { get; set; }

        public static Task<TResult> Run<TResult>(Func<TResult> function)
        {
#if DEBUG
            if (RevertToNormalTask)
            {
                return Task.Run<TResult>(function);
            }
            else
            {
                var task = new Task<TResult>(function, TaskCreationOptions.LongRunning);
                task.Start();
                return task;
            }
#else
            return Task.Run<TResult>(function);
#endif
        }

        public static Task Run(Action action)
        {
#if DEBUG
                   if (RevertToNormalTask)
                    {
                        return Task.Run(action);
                    }
                    else
                    {
                        var task = new Task(action, TaskCreationOptions.LongRunning);
                        task.Start();
                        return task;
                    }
#else
            return Task.Run(action);
#endif
        }
    }
}
