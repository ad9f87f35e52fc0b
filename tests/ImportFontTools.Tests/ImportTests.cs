using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace ImportFontTools.Tests
{
    public class ImportTests
    {
        private static Process StartDevice(string deviceEnd, string imagePath)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BT8000Device.exe");
            return Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + deviceEnd + " \"" + imagePath + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
        }

        [Fact]
        public void LinkDevice_OnMissingPort_ReturnsMinusOne()
        {
            var helper = new ImportBinHelper.ImportBinHelper("font.fnt", "", "");
            Assert.Equal(-1, helper.LinkDevice("/dev/ttyUSB_missing"));
        }

        [Fact]
        public void Import_WritesFontIntoDeviceFlashAt0x020000()
        {
            byte[] font = new byte[3 * 1024 + 100];
            new Random(1).NextBytes(font);
            string fontPath = Path.GetTempFileName(), imagePath = Path.GetTempFileName();
            File.WriteAllBytes(fontPath, font);
            using (var line = new SerialLine())
            {
                Process device = StartDevice(line.DeviceEnd, imagePath);
                try
                {
                    var helper = new ImportBinHelper.ImportBinHelper(fontPath, "", "");
                    var messages = new List<string>();
                    helper.ProgressUpdate.ComInfo += (sender, e) => messages.Add(e.ProgressValue);
                    Assert.Equal(1, helper.LinkDevice(line.ToolEnd));
                    Assert.True(helper.Doit());
                    Assert.Equal(new[] { "Handshake...", "Import Font...0%", "Import Font...25%", "Import Font...50%", "Import Font...75%" }, messages);
                    string report;
                    while (!(report = device.StandardOutput.ReadLine()).StartsWith("Over:")) { }
                    Assert.Contains("erased 1 block(s) at 0x020000", report);
                    Assert.Equal(font, File.ReadAllBytes(imagePath).Skip(0x020000).Take(font.Length));
                }
                finally
                {
                    device.Kill();
                }
            }
        }

        [Fact]
        public void Import_DeviceNeverAnswers_FailsAfterRetries()
        {
            using (var line = new SerialLine())
            {
                var helper = new ImportBinHelper.ImportBinHelper(Path.GetTempFileName(), "", "");
                Assert.Equal(1, helper.LinkDevice(line.ToolEnd));
                Assert.False(helper.Doit());
            }
        }
    }
}
