/*
 * Checks that hot-key text formats read back. The string from GetHotKeyCode parses through
 * M_HotKey.Parse. ConvertHotKey accepts '+' or '=' in any case, and the GetHotKeyChar output
 * converts back to itself. Numeric modifier and key text separated by ';' or '|' is read, and
 * modifier names map to KeyModifiers.
 */
using System.Windows.Forms;
using GlobalParams;
using M_Model;
using Xunit;

namespace Tests.GlobalParams
{
    public class HotKeyTests
    {
        [Fact]
        public void HotKeySettingTextIsReadBack()
        {
            M_HotKey key = M_HotKey.Parse(GlobalStatic.GetHotKeyCode(new M_HotKey { Cmd = EnumCommand.退款, Key = Keys.F8 }));
            Assert.Equal(EnumCommand.退款, key.Cmd);
            Assert.Equal(Keys.F8, key.Key);
        }

        [Theory]
        [InlineData("Ctrl+F1", "Control+F1")]
        [InlineData("alt=F4", "Alt+F4")]
        [InlineData("F5", "F5")]
        [InlineData("Win+", "")]
        public void HotKeyNameTextRoundTrip(string text, string shown)
        {
            // "Ctrl" is shown as "Control" and "alt" as "Alt". "Win+" yields a key whose text is
            // empty.
            M_HotKey key = text.ConvertHotKey();
            Assert.Equal(shown, key.GetHotKeyChar());
            Assert.Equal(shown, shown.ConvertHotKey().GetHotKeyChar());
        }

        [Theory]
        [InlineData(Keys.Control, ";", Keys.A, "Control+A")]
        [InlineData(Keys.Alt, "|", Keys.F4, "Alt+F4")]
        [InlineData(Keys.None, ";", Keys.F2, "F2")]
        public void KeyGroupTextIsReadBack(Keys modifier, string separator, Keys key, string shown)
        {
            // The text is built from the Keys values, so Control with A becomes "131072;65".
            // Keys.None contributes 0, giving "0;113" for F2.
            Assert.Equal(shown, ConfigInfo.GetHotKeyFromChar((int)modifier + separator + (int)key).GetHotKeyChar());
        }

        [Theory]
        [InlineData("ALT", KeyModifiers.Alt)]
        [InlineData("SHIFT", KeyModifiers.Shift)]
        [InlineData("WIN", KeyModifiers.None)]
        public void ModifierNames(string text, KeyModifiers modifier)
        {
            // "WIN" has no KeyModifiers member here and maps to None.
            Assert.Equal(modifier, text.GetKeyModifiers());
        }
    }
}
