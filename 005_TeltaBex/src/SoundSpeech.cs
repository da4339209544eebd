using System.Speech.Synthesis;

namespace TeltaBex
{
    /// <summary>
    /// 语音合成播报
    /// </summary>
    public class SoundSpeech
    {
        private SpeechSynthesizer synthesizer = new SpeechSynthesizer();

        /// <summary>
        /// 语速（-10 到 10）
        /// </summary>
        public int Rate
        {
            set { synthesizer.Rate = value; }
        }

        /// <summary>
        /// 异步朗读文本
        /// </summary>
        public void PlayAsync(string text)
        {
            synthesizer.SpeakAsync(text);
        }

        /// <summary>
        /// 异步朗读测试语句
        /// </summary>
        public void PlayAsyncTest()
        {
            synthesizer.SpeakAsync("语音播报测试");
        }
    }
}
