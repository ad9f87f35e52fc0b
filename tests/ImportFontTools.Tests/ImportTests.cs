using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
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
                    // Doit may come well after LinkDevice: the reply timeout starts with the first request.
                    Thread.Sleep(3500);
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
        public void Import_FontFileMissing_Fails()
        {
            using (var line = new SerialLine())
            {
                Process device = StartDevice(line.DeviceEnd, Path.GetTempFileName());
                try
                {
                    var helper = new ImportBinHelper.ImportBinHelper("/tmp/missing-font.fnt", "", "");
                    Assert.Equal(1, helper.LinkDevice(line.ToolEnd));
                    Assert.False(helper.Doit());
                }
                finally
                {
                    device.Kill();
                }
            }
        }

        /// <summary>
        /// Plays the device on the line's other end: answers the opening, takes the framed
        /// handshake "PROGRAM", then sends the given replies 200 ms apart and goes silent.
        /// Returns what Doit returned, or null if it has not returned within the wait.
        /// </summary>
        private static bool? ImportAgainstScriptedDevice(int waitSeconds, params byte[][] replies)
        {
            using (var line = new SerialLine())
            using (var device = new SerialPort(line.DeviceEnd))
            {
                device.Open();
                var helper = new ImportBinHelper.ImportBinHelper(Path.GetTempFileName(), "", "");
                Assert.Equal(1, helper.LinkDevice(line.ToolEnd));
                Task<bool> import = Task.Run(() => helper.Doit());
                while (device.ReadByte() != 'U') { }
                device.Write(new byte[] { 0x06 }, 0, 1);
                while (device.ReadByte() != 'D') { }
                for (int i = 0; i < 15; i++) device.ReadByte();
                foreach (byte[] reply in replies)
                {
                    device.Write(reply, 0, reply.Length);
                    Thread.Sleep(200);
                }
                return import.Wait(waitSeconds * 1000) ? import.Result : (bool?)null;
            }
        }

        [Fact]
        public void Import_DeviceRefuses_Fails()
        {
            Assert.Equal(false, ImportAgainstScriptedDevice(5, new byte[] { 0xa5, 0x02, 0, 0, 0x00, 0x01, (byte)'N', 0x11, 0x7b }));
        }

        [Fact]
        public void Import_DeviceSendsBadFramesThenNothing_FailsAfterRetries()
        {
            Assert.Equal(false, ImportAgainstScriptedDevice(30,
                new byte[] { 0xa5, 0x02, 0, 0, 0x00, 0x01, (byte)'Y', 0x73, 0xac },    // CRC off by one
                new byte[] { 0xa5, 0x02, 0, 0, 0xff, 0xff, (byte)'Y', 0x73, 0xad }));  // length beyond the buffer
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
