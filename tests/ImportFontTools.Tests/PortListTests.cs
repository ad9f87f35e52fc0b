using System;
using System.Configuration;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using 导入Flash数据;

namespace ImportFontTools.Tests
{
    public class PortListTests
    {
        private static void SavePortName(string portName)
        {
            var settings = (ApplicationSettingsBase)typeof(FormMain).Assembly
                .GetType("导入Flash数据.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["PortName"] = portName;
        }

        [Fact]
        public void Start_FillsPortBoxAndSelectsSavedPort()
        {
            using (new SerialLine())
            using (new SerialLine())
            {
                string[] ports = SerialPort.GetPortNames();
                SavePortName(ports[ports.Length - 1]);
                using (var form = new FormMain())
                {
                    form.Show();
                    var box = (ComboBox)form.Controls["cbB_PortList"];
                    Assert.Equal(ports, box.Items.Cast<string>());
                    Assert.Equal(ports[ports.Length - 1], box.Text);
                }
            }
        }

        [Fact]
        public void ClickOnPortBox_ListsNewPortAndKeepsChosenOne()
        {
            using (new SerialLine())
            using (new SerialLine())
            {
                SavePortName("");
                using (var form = new FormMain())
                {
                    form.Show();
                    var box = (ComboBox)form.Controls["cbB_PortList"];
                    string chosen = (string)box.Items[box.Items.Count - 1];
                    box.SelectedItem = chosen;
                    using (var plugged = new SerialLine())
                    {
                        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(box, new object[] { EventArgs.Empty });
                        Assert.Contains(plugged.ToolEnd, box.Items.Cast<string>());
                        Assert.Equal(chosen, box.Text);
                    }
                }
            }
        }

        [Fact]
        public void LoadPortList_SavedPortNotListed_SelectsAndReturnsFirstPort()
        {
            using (new SerialLine())
            {
                var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
                string portName = SerialPortHelper.SerialPortHelper.LoadPortList2Combobox(box, "/dev/ttyUSB_unplugged");
                Assert.Equal(SerialPort.GetPortNames()[0], portName);
                Assert.Equal(0, box.SelectedIndex);
            }
        }
    }
}
