using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// The tests plug ports in and out, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ImportFontTools.Tests
{
    /// <summary>
    /// A serial line between two pseudo-terminals made by socat. The tool's end is linked as
    /// /dev/ttyUSB&lt;n&gt;, so SerialPort.GetPortNames lists it; the other end is the device's.
    /// </summary>
    public sealed class SerialLine : IDisposable
    {
        private readonly Process socat;
        public string ToolEnd { get; }
        public string DeviceEnd { get; }

        public SerialLine()
        {
            int n = 10;
            while (File.Exists("/dev/ttyUSB" + n)) n++;
            ToolEnd = "/dev/ttyUSB" + n;
            DeviceEnd = Path.Combine(Path.GetTempPath(), "bt8000-device" + n);
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + ToolEnd + " pty,raw,echo=0,link=" + DeviceEnd) { UseShellExecute = false });
            for (int i = 0; i < 50 && !(File.Exists(ToolEnd) && File.Exists(DeviceEnd)); i++)
                Thread.Sleep(100);
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
            File.Delete(ToolEnd);
            File.Delete(DeviceEnd);
        }
    }
}
