/*
 * Window that picks a serial port and a font file and runs the import on a background thread.
 * btn_Import_Click builds an ImportBinHelper with the font path, opens the port through
 * LinkDevice, and only then starts Task_Communication, which subscribes to the helper's progress
 * event, shows the progress panel and blocks in Doit. Every control change made from that thread,
 * each progress string included, goes through Invoke on the form's delegates, and the import
 * button stays disabled until the thread ends.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;

namespace 导入Flash数据
{
    public partial class FormMain : Form
    {
        private delegate void delUpdateButtonState(object sender, bool state);
        private delegate void delUpdateControlVisibleValue(object sender, bool state);
        private delegate void delUpdateProgressValue(string content);
        /// <summary>
        /// Set in btn_Import_Click before the worker starts, so ProgressUpdate_ComInfo finds it
        /// assigned.
        /// </summary>
        private delUpdateProgressValue delProgressValue;

        /// <summary>
        /// Follows the combo box text and is passed to LinkDevice when Import is clicked.
        /// </summary>
        private string portName = "";
        private string pathVoice = "";
        private string pathFont = "";
        private string pathImage = "";

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            // Starts from the name kept in application settings; LoadPortList2Combobox replaces it
            // with the listed choice, or an empty string when no port exists.
            portName = 导入Flash数据.Properties.Settings.Default.PortName;

            portName = SerialPortHelper.SerialPortHelper.LoadPortList2Combobox(cbB_PortList,portName);

        }
        private void cbB_PortList_Click(object sender, EventArgs e)
        {
            // Cleared first because LoadPortList2Combobox appends, so each click rebuilds the list
            // instead of repeating entries.
            cbB_PortList.Items.Clear();
            portName = SerialPortHelper.SerialPortHelper.LoadPortList2Combobox(cbB_PortList, portName);
        }

        private void cbB_PortList_TextChanged(object sender, EventArgs e)
        {
            // Wired to both TextChanged and SelectedIndexChanged, so a new choice updates portName
            // either way.
            portName = cbB_PortList.Text;
        }

        private void btn_LoadVoice_Click(object sender, EventArgs e)
        {
           
        }

        private void btn_LoadFont_Click(object sender, EventArgs e)
        {
            
            // The shared dialog's filter is replaced on each use, so each load button sets its
            // own.
            openFileDialog_bin.Filter = "fnt(*.fnt) | *.fnt";
            if(DialogResult.OK ==openFileDialog_bin.ShowDialog() )
            {
                pathFont = openFileDialog_bin.FileName;
                tB_PathFont.Text = pathFont;
                cB_ImportFont.Checked = true;
            }
        }

        private void btn_Image_Click(object sender, EventArgs e)
        {
            openFileDialog_bin.Filter = "bin(*.bin) | *.bin";
            if(DialogResult.OK == openFileDialog_bin.ShowDialog() )
            {
                pathImage = openFileDialog_bin.FileName;
                tB_PathPwrImage.Text = pathImage;
                cB_ImportPwrOnImg.Checked = true;
            }
        }
        /// <summary>
        /// Runs on the worker thread with the helper as its argument and blocks until Doit returns;
        /// the result message box is shown from this thread after the button is re-enabled and the
        /// panel hidden.
        /// </summary>
        private void Task_Communication(object importHelper)
        {
            ImportBinHelper.ImportBinHelper importHelp = (ImportBinHelper.ImportBinHelper)importHelper;
            importHelp.ProgressUpdate.ComInfo += new EventHandler<ImportBinHelper.ComInfoEventArgs>(ProgressUpdate_ComInfo);
            delUpdateControlVisibleValue delCVV = new delUpdateControlVisibleValue(UpdateControlVisibleValue);
            this.Invoke(delCVV, new object[] { panel_Progress,true});
            this.Invoke(delCVV, new object[] { label_ProgressValue, true });

            bool ret = importHelp.Doit();

            delUpdateButtonState delUBS = new delUpdateButtonState(UpdateButtonState);
            this.Invoke(delUBS, new object[] { btn_Import, true });
            this.Invoke(delCVV, new object[] { panel_Progress, false });
            this.Invoke(delCVV, new object[] { label_ProgressValue, false });
            if (ret)
            {
                MessageBox.Show("Complete", "Tip", MessageBoxButtons.OK);
            }
            else
            {
                MessageBox.Show("Failure", "Tip", MessageBoxButtons.OK);
            }
            
        }
        void ProgressUpdate_ComInfo(object sender, ImportBinHelper.ComInfoEventArgs e)
        {
            // Raised on the worker thread; Invoke blocks it until the label is updated on the UI
            // thread.
            this.Invoke(delProgressValue,new object[]{e.ProgressValue});
        }

        private void UpdateButtonState(object sender,bool state)
        {
            Button ctrl = (Button)sender;
            ctrl.Enabled = state;

        }
        private void UpdateControlVisibleValue(object sender, bool state)
        {
            Control ctrl = (Control)sender;
            ctrl.Visible = state;

        }
        private void UpdateProgressValue(string content)
        {
            label_ProgressValue.Text = content;
        }

        private void btn_Import_Click(object sender, EventArgs e)
        {
            // imagePath and voicePath are never filled, so only the font path reaches the helper.
            string fontPath = "", imagePath = "", voicePath = "";
            // tB_PathFont is read-only, so its text comes only from btn_LoadFont_Click.
            if (tB_PathFont.Text != "" && tB_PathFont.Text != null)
            {
                fontPath = tB_PathFont.Text;
            }
            
            if(fontPath==""&&imagePath==""&&voicePath=="")
            {
                MessageBox.Show("Please select Font file!", "Error", MessageBoxButtons.OK);
                return;
            }

            ImportBinHelper.ImportBinHelper importHelper = new ImportBinHelper.ImportBinHelper(fontPath,imagePath,voicePath);

            // -1 means the port could not be opened; on success the port stays open for Doit.
            int ret = importHelper.LinkDevice(portName);

            if(ret!=-1)
            {
                // Re-enabled by Task_Communication through Invoke once Doit returns.
                btn_Import.Enabled = false;
                delProgressValue = new delUpdateProgressValue(UpdateProgressValue);

                ParameterizedThreadStart TaskCommunication = new ParameterizedThreadStart(Task_Communication);
                Thread TaskForCommunication = new Thread(TaskCommunication);
                // Closing the window ends the program, and the transfer with it.
                TaskForCommunication.IsBackground = true;
                TaskForCommunication.Start(importHelper);
                
            }
            else
            {
                MessageBox.Show("Port can't use","Error",MessageBoxButtons.OK);
            }
        }
    }
}
