using System;
using System.IO;
using System.Windows.Forms;
using GlobalParams;
using M_Model;
using Xunit;

namespace Tests.GlobalParams
{
    public class GlobalStaticTests
    {
        [Fact]
        public void InitialisesWithDefaultsAlthoughHiddenNamesAreEmpty()
        {
            Assert.Equal(9100, GlobalStatic.PrinterPort);
            Assert.Equal("gb2312", GlobalStatic.PrinterEncodeing.WebName);
            Assert.Equal(Keys.F1, GlobalStatic.KeysReceiveMoeny.Key);
            Assert.Equal(EnumCommand.收银台, GlobalStatic.KeysReceiveMoeny.Cmd);
            Assert.Equal(KeyModifiers.Alt, GlobalStatic.KeyCloseForm.KeyModifier);
            Assert.Equal(1000, GlobalStatic.FormTimeRead);
            Assert.Equal(string.Empty, GlobalStatic.FileMapCenter[7]);
        }

        [Fact]
        public void SettingsStoreFailsOnHiddenNamesAndDefaultsStay()
        {
            string dir = Path.Combine(Path.GetTempPath(), "gp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            GlobalStatic.AppStartFile = Path.Combine(dir, "Internal.dll.exe");
            GlobalStatic.AppData = dir;
            Assert.ThrowsAny<Exception>(() => ConfigInfo.InitalParm());
            Assert.Equal(9100, GlobalStatic.PrinterPort);
            Assert.ThrowsAny<Exception>(() => ConfigInfo.SetSetUpIni("PrinterPort", 1));
        }
    }
}
