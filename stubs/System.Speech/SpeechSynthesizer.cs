// Stand-in for System.Speech.Synthesis (Windows speech engine), which Mono lacks: only the members TeltaBex calls.
// Each SpeakAsync text is queued and spoken in turn by Debian's espeak-ng on the default ALSA device,
// in the voice of the current UI language, at the speed that Rate gives (-10..10, as SAPI: 10 = three times faster).
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Speech.Synthesis
{
    public class Prompt
    {
        public Prompt(string textToSpeak)
        {
        }
    }

    public sealed class SpeechSynthesizer
    {
        private int rate;
        private Task speaking = Task.FromResult(0);

        public int Rate
        {
            get { return rate; }
            set
            {
                if (value < -10 || value > 10)
                    throw new ArgumentOutOfRangeException("value");
                rate = value;
            }
        }

        public Prompt SpeakAsync(string textToSpeak)
        {
            if (textToSpeak == null)
                throw new ArgumentNullException("textToSpeak");
            string args = "--stdin -s " + (int)(175 * Math.Pow(3, rate / 10.0));
            string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (language != "iv")
                args += " -v " + language;
            lock (this)
                speaking = speaking.ContinueWith(t => Speak(args, textToSpeak));
            return new Prompt(textToSpeak);
        }

        private static void Speak(string args, string text)
        {
            using (Process espeak = Process.Start(new ProcessStartInfo("espeak-ng", args) { UseShellExecute = false, RedirectStandardInput = true }))
            {
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                espeak.StandardInput.BaseStream.Write(bytes, 0, bytes.Length);
                espeak.StandardInput.Close();
                espeak.WaitForExit();
            }
        }
    }
}
