/*
 * Runs CommProc against a socat pseudo-terminal pair. The fixture opens one end through CommProc
 * and holds the other end as an unbuffered FileStream that plays the device. Answer runs on a pool
 * thread, reading until the command's newline and then writing a canned reply, while the test
 * thread sends. Send joins the two sides. The assertions fix the ErrNo code and the received
 * string for each kind of reply, for no reply, for a busy port and for a closed port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PURP_SupportSoft.Module;
using Xunit;

namespace PURP_SupportSoft.Tests
{
    /// <summary>
    /// socat の擬似端末の組の一方を CommProc が開き、もう一方でテストが機器の役をする。
    /// </summary>
    public class CommProcTests : IDisposable
    {
        /// <summary>
        /// Each fixture gets its own random folder, so the socat links of different fixtures never
        /// collide. Dispose deletes the folder with everything in it.
        /// </summary>
        private string     m_strDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private Process    m_Socat;
        private FileStream m_Device;
        private CommProc   m_Comm = new CommProc();

        public CommProcTests()
        {
            string strPort = Path.Combine(m_strDir, "COM1");
            string strDevice = Path.Combine(m_strDir, "device");

            Directory.CreateDirectory(m_strDir);
            m_Socat = Process.Start("socat", "PTY,link=" + strPort + ",raw,echo=0 PTY,link=" + strDevice + ",raw,echo=0");
            // This waits at most 100 × 50 ms = 5 s for socat to create both links. If they never
            // appear, the FileStream open below throws.
            for (int i = 0; i < 100 && !(File.Exists(strPort) && File.Exists(strDevice)); i++)
            {
                Thread.Sleep(50);
            }
            // A buffer size of 1 turns off FileStream buffering, so each ReadByte reads straight
            // from the pseudo-terminal and each write goes out at once.
            m_Device = new FileStream(strDevice, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);

            // PortOpen が開けずに MessageBox で止まらないよう、先に開けることを確かめる
            using (SerialPort sp = new SerialPort(strPort))
            {
                sp.Open();
            }
            m_Comm.Init(strPort, Common.D_COMM_SPEED, Common.D_COMM_PARITY, Common.D_COMM_DATA_BITS,
                        Common.D_COMM_STOP_BITS, "\r\n", Common.D_COMM_TIME_OUT, Common.D_COMM_BUFF_SIZE);
            Assert.True(m_Comm.PortOpen());
        }

        public void Dispose()
        {
            // CommProc releases its end before socat is killed, and socat must have exited before
            // its folder is removed.
            m_Comm.PortClose();
            m_Device.Dispose();
            m_Socat.Kill();
            m_Socat.WaitForExit();
            Directory.Delete(m_strDir, true);
        }

        // 機器の役: コマンドを 1 行受けてから p_strReply を返す
        private Task Answer(string p_strReply)
        {
            return Task.Run(() =>
            {
                int nByte;
                do
                {
                    // ReadByte returns -1 when the stream ends, so the loop also stops then. The
                    // reply is still written in that case.
                    nByte = m_Device.ReadByte();
                } while (nByte != '\n' && nByte >= 0);
                WriteDevice(p_strReply);
            });
        }

        private void WriteDevice(string p_strData)
        {
            byte[] data = Encoding.ASCII.GetBytes(p_strData);
            m_Device.Write(data, 0, data.Length);
            m_Device.Flush();
        }

        // p_bDoEvent: StartSendAndDoEvent で送る
        private bool Send(bool p_bDoEvent, string p_strReply, int p_nReciveNum, out string p_strRecive)
        {
            Task task = Answer(p_strReply);
            bool bRtn = p_bDoEvent ? m_Comm.StartSendAndDoEvent("ABC123\r\n", p_nReciveNum, out p_strRecive)
                                   : m_Comm.StartSend("ABC123\r\n", p_nReciveNum, out p_strRecive);
            // The bounded wait keeps a device task that never sees a newline from hanging the
            // test. Its result is ignored.
            task.Wait(1000);
            return bRtn;
        }

        [Fact]
        public void StartSend_ChecksEchoErrorCodeAndLength()
        {
            string strRecive;

            Assert.True(Send(false, "ABC123\r\n", 8, out strRecive));
            Assert.Equal("ABC123\r\n", strRecive);
            Assert.Equal(0, m_Comm.ErrNo);

            // A reply with "0%%" after the echo fails with -3, and the received string keeps only
            // the part from the marker onward.
            Assert.False(Send(false, "ABC0%%012\r\n", 11, out strRecive));
            Assert.Equal("0%%012\r\n", strRecive);
            Assert.Equal(-3, m_Comm.ErrNo);

            // A wrong echo and a reply one character short both fail with -3, and the received
            // string becomes "0%%011" without a line end.
            Assert.False(Send(false, "XYZ123\r\n", 8, out strRecive));
            Assert.Equal("0%%011", strRecive);
            Assert.Equal(-3, m_Comm.ErrNo);

            Assert.False(Send(false, "ABC12\r\n", 8, out strRecive));
            Assert.Equal("0%%011", strRecive);
            Assert.Equal(-3, m_Comm.ErrNo);
        }

        [Fact]
        public void StartSend_NoReplyOrBusyPortGivesMinus2ClosedPortGivesMinus1()
        {
            string strRecive;

            // No Answer task is running here, so nothing replies and the 300 ms timeout gives -2.
            m_Comm.Timeout = 300;
            Assert.False(m_Comm.StartSend("ABC123\r\n", 8, out strRecive));
            Assert.Equal(-2, m_Comm.ErrNo);

            // 別の送信が 30 秒を超えてポートを使っている間は、送らずに -2
            m_Comm.Timeout = 31000;
            // No device answers this first send, so it keeps the port for up to its 31 s timeout.
            // The 500 ms sleep lets it start before the second send.
            Task task = Task.Run(() => { string strTmp; m_Comm.StartSend("ABC123\r\n", 8, out strTmp); });
            Thread.Sleep(500);
            Assert.False(m_Comm.StartSend("ABC123\r\n", 8, out strRecive));
            Assert.Equal(-2, m_Comm.ErrNo);
            // The wait lets the first send finish before the port is closed under it.
            task.Wait();

            m_Comm.PortClose();
            Assert.False(m_Comm.StartSend("ABC123\r\n", 8, out strRecive));
            Assert.Equal(-1, m_Comm.ErrNo);
        }

        [Fact]
        public void StartSendAndDoEvent_TakesSuccessCodeAndChecksLength()
        {
            string strRecive;

            // In contrast to StartSend, a reply of "0%%000\r\n" counts as success even though it
            // is not the echo of the command.
            Assert.True(Send(true, "0%%000\r\n", 8, out strRecive));
            Assert.Equal("0%%000\r\n", strRecive);

            // An 8-character reply when 9 are expected fails with -3, and the received string
            // becomes "0%%000".
            Assert.False(Send(true, "ABC123\r\n", 9, out strRecive));
            Assert.Equal("0%%000", strRecive);
            Assert.Equal(-3, m_Comm.ErrNo);
        }

        [Fact]
        public void DataRecive_KeepsUnsolicitedErrorCodeInErrData()
        {
            // Reflection reads CommProc's private m_Comm field, so renaming that field breaks this
            // test.
            SerialPort sp = (SerialPort)typeof(CommProc).GetField("m_Comm", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_Comm);
            // SerialDataReceivedEventArgs has no public constructor, so the arguments are built
            // through its non-public one.
            object args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance,
                                                   null, new object[] { SerialData.Chars }, null);

            // No command is pending, so these 11 bytes arrive unsolicited. The loop waits up to 1
            // s for all of them to be buffered.
            WriteDevice("ALM0%%012\r\n");
            for (int i = 0; i < 100 && sp.BytesToRead < 11; i++)
            {
                Thread.Sleep(10);
            }
            // Mono は DataReceived を起こさないので、SerialPort 自身の OnDataReceived で起こす
            typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(SerialDataReceivedEventArgs) }, null).Invoke(sp, new object[] { args });

            // The "ALM" prefix is dropped, and ErrData keeps the text from "0%%" through the line
            // end.
            Assert.Equal("0%%012\r\n", m_Comm.ErrData);
        }
    }
}
