using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using GlobalParams;
using RecognizeMoney;

namespace Tests.RecognizeMoney
{
    static class Recognisers
    {
        // The settings store cannot be loaded or saved (its names are hidden), so a test puts a setting straight into GlobalStatic's field.
        public static void Set(string field, object value)
        {
            typeof(GlobalStatic).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
        }

        // Starts the recogniser and gives the first amount it reports, or null after the timeout; it is stopped again either way.
        public static decimal? FirstAmount(IMoney money, int timeout, out long elapsed)
        {
            var amounts = new BlockingCollection<decimal>();
            money.RecognizeEvent += (amount, sender) => amounts.Add(amount);
            Stopwatch watch = Stopwatch.StartNew();
            money.StartService();
            try
            {
                decimal amount;
                while (watch.ElapsedMilliseconds < timeout)
                {
                    Application.DoEvents();
                    if (amounts.TryTake(out amount, 50))
                    {
                        elapsed = watch.ElapsedMilliseconds;
                        return amount;
                    }
                }
                elapsed = watch.ElapsedMilliseconds;
                return null;
            }
            finally
            {
                money.StopService();
            }
        }
    }
}
