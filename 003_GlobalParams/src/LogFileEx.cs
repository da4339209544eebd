/*
 * Routes error logging with its exception to ConfigInfo.LogError.
 */
using System;

namespace GlobalParams
{
    public static class LogFileEx
    {
        public static void Error(string message, Exception ex)
        {
            ConfigInfo.LogError(message, ex);
        }
    }
}
