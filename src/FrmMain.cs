/*
 * Binds the main window to Common's shared state. Load applies the translated texts, shows the
 * saved port and language, opens the shared comm port and starts the 500 ms error-data timer. The
 * buttons reopen the port or send one line and show the result. Closing the form closes the port
 * and saves the settings.
 */
using System;
using System.Windows.Forms;
using PURP_SupportSoft.Module;

namespace PURP_SupportSoft
{
    public partial class FrmMain : Form
    {
        public FrmMain()
        {
            InitializeComponent();
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            Common.InitFormDisp(this);

            nudPort.Value = Common.g_SystemInfo.nPort;
            // Language 0 picks the first item and any other value picks the second, so a stray
            // saved value cannot set an index outside the two-item list.
            cmbLanguage.SelectedIndex = (Common.g_SystemInfo.nLanguage == 0) ? 0 : 1;

            Common.g_Comm.frmMain = this;
            // The port name is built from the number, so 3 gives "COM3". "\r\n" is the line
            // terminator that btnSend_Click also appends to each command.
            Common.g_Comm.Init("COM" + Common.g_SystemInfo.nPort,
                               Common.D_COMM_SPEED,
                               Common.D_COMM_PARITY,
                               Common.D_COMM_DATA_BITS,
                               Common.D_COMM_STOP_BITS,
                               "\r\n",
                               Common.D_COMM_TIME_OUT,
                               Common.D_COMM_BUFF_SIZE);
            Common.g_Comm.PortOpen();
            tmrErrData.Start();
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            Common.g_Comm.PortClose();
            Common.g_SystemInfo.WriteIni();
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            // The number is stored before reopening, so closing the form saves it whether or not
            // the port opens.
            Common.g_SystemInfo.nPort = (int)nudPort.Value;
            //ポート名は閉じてから変える
            Common.g_Comm.PortClose();
            Common.g_Comm.PortNo = Common.g_SystemInfo.nPort;
            Common.g_Comm.PortOpen();
        }

        //次回起動時に有効
        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            Common.g_SystemInfo.nLanguage = cmbLanguage.SelectedIndex;
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            string strRecive;

            Common.g_Comm.StartSendAndDoEvent(txtCommand.Text + "\r\n", (int)nudLength.Value, out strRecive);
            // The tests show ErrNo as 0 on success, -1 on a closed port, -2 on no reply or a busy
            // port, and -3 on a bad reply.
            txtReply.Text = strRecive.TrimEnd('\r', '\n');
            lblErrNo.Text = Common.g_Comm.ErrNo.ToString();
        }

        private void tmrErrData_Tick(object sender, EventArgs e)
        {
            lblErrData.Text = Common.g_Comm.ErrData;
        }
    }
}
