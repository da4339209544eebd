/*
 * Reads a decimal through a shared WindowText instance, returns it as text, and copies the window
 * handle WindowText exposes after the read.
 */
using System;
using System.Windows.Forms;

namespace KeyBoardHelper
{    
    public class HelpFormThree
    {
        public static IntPtr handerControl = IntPtr.Zero;

        private static WindowText windowText = new WindowText();

        public static string Read()
        {
            decimal result;
            bool isSucceed;
            handerControl = IntPtr.Zero;
            result = -1;
            isSucceed = windowText.ReadValue(out result);
            handerControl = WindowText.handerControl;
            // Gives an empty string if the read fails or yields -1; a successful read of 12.5
            // returns "12.5".
            if ((isSucceed)&(result!=-1))
                return result.ToString();
            return "";
        }
    }
}
