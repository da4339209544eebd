/*
 * Tests SoundHelper by sending ALSA's default device into raw files in a temporary folder, then
 * checking which prompts played, in what order and how long. The static constructor writes the
 * ALSA config and one-second prompt waves. Each wave holds its own sample byte, so the first byte
 * of a played file shows which prompt it was. Start clears earlier output, sets sound type and
 * speed, points AppStartFile into the folder and starts the player. WaitPlayed then polls until
 * the output settles.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GlobalParams;
using TeltaBex;
using Xunit;

namespace Tests.TeltaBex
{
    public class SoundHelperTests
    {
        // ALSA's default device writes each sound played into a new file played.raw, played.raw.0001, ... in Played.
        static readonly string Root = Path.Combine(Path.GetTempPath(), "sound-" + Guid.NewGuid().ToString("N"));
        static readonly string Played = Path.Combine(Root, "played");

        static SoundHelperTests()
        {
            Directory.CreateDirectory(Played);
            string config = Path.Combine(Root, "asound.conf");
            // The null slave discards the audio so nothing reaches hardware, and raw format writes
            // no header, so a file's first byte is the first sample played.
            File.WriteAllText(config, "</usr/share/alsa/alsa.conf>\npcm.!default { type file slave.pcm \"null\" file \""
                + Path.Combine(Played, "played.raw") + "\" format \"raw\" truncate false }\n");
            // ALSA reads this path when it loads its configuration, so it is set in the static
            // constructor, before any test plays a sound.
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", config);
            // Prompt files are <AppStartPath>/<name> (folder and extension are hidden texts, so empty), each with its own sample value; "零" has none.
            string[] names = { "welcome", "拾", "贰", "点", "伍" };
            for (int i = 0; i < names.Length; i++)
                WriteWave(Path.Combine(Root, names[i]), (byte)(10 + i));
        }

        /// <summary>
        /// The nested subclass gives the tests access to GlobalStatic's _SoundType and _SoundSpeed
        /// fields.
        /// </summary>
        class Settings : GlobalStatic
        {
            public static void Sound(int type, int speed)
            {
                _SoundType = type;
                _SoundSpeed = speed;
            }
        }

        static void WriteWave(string path, byte sample)
        {
            const int n = 8000;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write("RIFF".ToCharArray()); w.Write(36 + n); w.Write("WAVEfmt ".ToCharArray());
                // The format chunk is PCM, mono, 8000 Hz, 8000 bytes per second, 1-byte blocks and
                // 8 bits, so n = 8000 samples last one second; the RIFF size 36 + n counts "WAVE",
                // the 24-byte format chunk and the 8-byte data header.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write("data".ToCharArray()); w.Write(n); w.Write(Enumerable.Repeat(sample, n).ToArray());
            }
        }

        // Waits until count sounds were played and no file grows any more; gives each one's length and first sample.
        static Tuple<long, byte>[] WaitPlayed(int count)
        {
            string last = null;
            for (int i = 0; i < 100; i++)
            {
                Thread.Sleep(100);
                // Ordinal order puts played.raw before played.raw.0001 and the later files, which
                // keeps the order of play.
                var files = new DirectoryInfo(Played).GetFiles().Where(f => f.Length > 0).OrderBy(f => f.Name, StringComparer.Ordinal).ToArray();
                string now = string.Join(",", files.Select(f => f.Length));
                // Output counts as finished once two polls 100 ms apart show the same lengths;
                // after 100 polls, about ten seconds, an empty array makes the caller's assertions
                // fail.
                if (files.Length >= count && now == last)
                    return files.Select(f => Tuple.Create(f.Length, File.ReadAllBytes(f.FullName)[0])).ToArray();
                last = now;
            }
            return new Tuple<long, byte>[0];
        }

        static SoundHelper Start(int type, int speed)
        {
            foreach (string file in Directory.GetFiles(Played))
                File.Delete(file);
            Settings.Sound(type, speed);
            GlobalStatic.AppStartFile = Path.Combine(Root, "Internal.dll.exe");
            var sound = new SoundHelper();
            sound.StartPlay();
            return sound;
        }

        [Fact]
        public void PlaysThePromptAndTheAmountFilesInOrderSkippingMissingOnes()
        {
            SoundHelper sound = Start(0, 0);
            Assert.True(sound.PlaySound("welcome"));
            Assert.False(sound.PlaySound("missing"));
            sound.PlayReceiveMoney(12.5m);
            // 12.5 reads as 拾贰点伍零; 零 has no file and is skipped, so after welcome (10) come 拾, 贰,
            // 点 and 伍 with bytes 11 to 14.
            Assert.Equal(new byte[] { 10, 11, 12, 13, 14 }, WaitPlayed(5).Select(p => p.Item2));
            sound.StopPlay();
        }

        [Fact]
        public void StopPlayEndsThePlayerUntilItStartsAgain()
        {
            SoundHelper sound = Start(0, 0);
            sound.StopPlay();
            // A request made while stopped is still accepted but plays nothing within 500 ms;
            // after StartPlay it plays.
            Assert.True(sound.PlaySound("welcome"));
            Thread.Sleep(500);
            Assert.Empty(Directory.GetFiles(Played));
            sound.StartPlay();
            Assert.Equal(new byte[] { 10 }, WaitPlayed(1).Select(p => p.Item2));
            sound.StopPlay();
        }

        [Fact]
        public void SpeaksPromptsAndAmountsAtTheSoundSpeed()
        {
            SoundHelper sound = Start(1, -10);
            // With type 1, even a name that has no file returns true.
            Assert.True(sound.PlaySound("nothing"));
            sound.PlayReceiveMoney(12.5m);
            Tuple<long, byte>[] slow = WaitPlayed(2);
            sound = Start(1, 10);
            sound.PlayReceiveMoney(12.5m);
            Tuple<long, byte>[] fast = WaitPlayed(1);
            Assert.Equal(2, slow.Length);
            // The amount is the second output; at speed -10 it is more than twice as long as at
            // speed 10.
            Assert.True(slow[1].Item1 > 2 * fast.Single().Item1);
            sound.StopPlay();
        }

        [Fact]
        public void SettingsTestPlaysTheFileOrSpeaksByTheGivenType()
        {
            SoundHelper sound = Start(1, 0);
            sound.PlaySoundTest("welcome", 0, 0);
            Assert.Equal(new byte[] { 10 }, WaitPlayed(1).Select(p => p.Item2));
            // The type argument overrides the configured type 1, so type 0 plays the welcome file.
            sound.PlaySoundTest("welcome", 1, 0);
            Tuple<long, byte>[] played = WaitPlayed(2);
            Assert.Equal(2, played.Length);
            Assert.NotEqual(4000, played[1].Item1);
            sound.StopPlay();
        }
    }
}
