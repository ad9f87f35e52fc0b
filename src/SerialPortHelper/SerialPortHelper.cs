/*
 * Fills a ComboBox, passed as sender, with the serial port names without clearing it, and selects
 * the given name when listed, else the first; returns the chosen name, or an empty string when no
 * port exists.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;

namespace SerialPortHelper
{
    public class SerialPortHelper
    {
        public static string LoadPortList2Combobox(object sender,string portName)
        {
            System.Windows.Forms.ComboBox cbB = (System.Windows.Forms.ComboBox)sender;
            string[] ports = SerialPort.GetPortNames();
            if (ports.Length != 0)
            {
                cbB.Items.AddRange(ports);
                if (cbB.Items.IndexOf(portName) != -1)
                {
                    cbB.Text = portName;
                }
                else
                {
                    portName = cbB.Items[0].ToString();
                    cbB.SelectedIndex = 0;
                }
                return portName;
            }
            return "";
        }
    }
}
