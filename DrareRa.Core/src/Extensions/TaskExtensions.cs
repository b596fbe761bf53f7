/*
 * Starts a task without awaiting it at the call site: each method is async void, awaits the task
 * and catches any exception, so none escapes. The first logs it as a warning; the second drops it.
 */
using System;
using System.Threading.Tasks;
using NLog;

namespace DrareRa.Core.Extensions
{
    public static class TaskExtensions
    {
        static NLog.Logger logger = LogManager.GetCurrentClassLogger();

        public async static void FireAndForget(this Task task)
        {
            try
            {
                await task;
            }
            catch(Exception e)
            {
                logger.Warn(e);
            }
        }

        public async static void FireAndForgetWithoutLogging(this Task task)
        {
            try
            {
                await task;
            }
            catch
            {
            }
        }
    }
}
