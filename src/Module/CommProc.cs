/*
 * Wraps one SerialPort for request/reply exchanges: a command string is written, one reply line is
 * read back, and that line is checked. Init sets the line parameters and subscribes DataRecive,
 * PortOpen opens the port, and StartSend or StartSendAndDoEvent each perform one exchange. Each
 * exchange reports failure through its bool result, ErrNo and a replaced reply string. The send
 * methods wait up to 30 s for m_evEnableSend, while DataRecive takes it only if it is free at that
 * instant, so unsolicited lines are collected into ErrData only between exchanges. A reply
 * containing 0%%000 passes as it is; other replies are checked for an embedded 0%% code, a
 * three-character echo of the command and the expected length.
 */
using System;
using System.Threading;
using System.IO.Ports;
using System.Diagnostics;
using System.Windows.Forms;

namespace PURP_SupportSoft.Module
{
    public class CommProc
    {
        public enum ProcStep
        {
            E_INIT,
            E_SEND,
            E_STOPWATCH,
            E_RECIVE,
            E_COMPLETE,
            E_ERROR
        }

        private SerialPort m_Comm;
        private int        m_nStep;
        /// <summary>
        /// Reset to 0 once an exchange gets the event and set negative on failure; callers read it
        /// after a false return, and the next exchange overwrites it.
        /// </summary>
        private int        m_nErrNo;
        /// <summary>
        /// Holds the last complete line gathered by DataRecive, cut to begin at its last 0%% marker
        /// when it has one; each new line replaces it.
        /// </summary>
        private string     m_strErrData = "";
        /// <summary>
        /// Collects decoded chunks across DataReceived events until one holds CRLF, because a
        /// single event can deliver only part of a line.
        /// </summary>
        private string     m_strErrTmpData = "";
        private FrmMain    m_pParent;

        public FrmMain frmMain
        {
            set { m_pParent = value; }
            get { return m_pParent; }
        }

        public int PortNo
        {
            // The number becomes the name, e.g. 3 gives COM3; SerialPort refuses a new name while
            // the port is open.
            set { m_Comm.PortName = "COM" + value.ToString(); }
        }

        public string PortName
        {
            get { return m_Comm.PortName; }
        }

        /// <summary>
        /// Signalled means no exchange is in progress; a successful wait takes the signal, so only
        /// one sender or DataRecive uses the port at a time and Sets it again when done.
        /// </summary>
        AutoResetEvent m_evEnableSend = new AutoResetEvent( true );

        public int Timeout
        {
            // Any exception from the setter, e.g. for a negative value other than -1, is swallowed
            // and the previous timeout stays in force.
            set { try{ m_Comm.ReadTimeout = value; }catch{} } 
        }

        public int Step
        {
            set { m_nStep = value; }
            get { return m_nStep; }
        }

        public string ErrData
        {
            set { m_strErrData = value; }
            get { return m_strErrData; }
        }

        public int ErrNo
        {
            set { m_nErrNo = value; }
            get { return m_nErrNo; }
        }

        public bool IsOpen
        {
            get 
            {
                if ( m_Comm == null ) return false;
                return m_Comm.IsOpen;
            }
        }

        public CommProc()
        {
            m_Comm = new SerialPort();
        }

        ~CommProc()
        {
            // Closes a port still open when the object is collected; PortClose catches its own
            // exceptions, so none escape the finalizer.
            PortClose();
        }

        public void Init( string p_strPort,
                           int p_nBaudRate,
                        Parity p_Parity,
                           int p_nDataBits,
                      StopBits p_StopBits,
                        string p_strTerminal,
                           int p_nReciveTimeout,
                           int p_nReadBuffSize)
        {
            // PortName and ReadBufferSize cannot be changed on an open port, so the port is closed
            // first and PortOpen must be called afterwards.
            PortClose();

            m_Comm.PortName      = p_strPort;
            m_Comm.BaudRate      = p_nBaudRate;
            m_Comm.Parity        = p_Parity;
            m_Comm.DataBits      = p_nDataBits;
            m_Comm.StopBits      = p_StopBits;
            // PortOpen sets NewLine to CRLF again, so this terminal is in effect only until the
            // port is opened.
            m_Comm.NewLine       = p_strTerminal;
            m_Comm.ReadTimeout   = p_nReciveTimeout;
            m_Comm.ReadBufferSize= p_nReadBuffSize;
            // SerialPort raises DataReceived on a secondary thread, so DataRecive can run while a
            // caller is blocked in a send method.
            m_Comm.DataReceived += DataRecive;
        }

        public bool PortOpen()
        {
            bool bRtn = true;

            PortClose();
            try
            {
                // ReadLine in both send methods stops at this terminator, and the code appends the
                // same CRLF back, so reply lengths count these two characters.
                m_Comm.NewLine = "\r\n";
                m_Comm.Open();
            }catch{
                // Resource message 64 is shown in the current language and false is returned with
                // the port left closed.
                Common.DispMessage( 64 );
                bRtn = false;
            }
            return bRtn;
        }

        public void PortClose()
        {
            try
            {
                if ( m_Comm.IsOpen ) m_Comm.Close();
            }catch{}
        }

        //送信完了を条件に返信を待つ
        //p_nReciveNum:改行コードを含む文字数
        public bool StartSend(string p_strSend, int p_nReciveNum, out string p_strRecive)
        {
            bool bRtn = true;
            p_strRecive = "";

            if (m_Comm.IsOpen) 
            {
                // Waits at most 30 s for another exchange to finish; on timeout nothing is sent and
                // ErrNo is -2.
                if (m_evEnableSend.WaitOne( 30000, false ))
                {
                    ErrNo = 0;
                    try
                    {
                        // Drops unread input and pending output, such as a late reply to an
                        // earlier command, so ReadLine sees only the answer to this write.
                        m_Comm.DiscardInBuffer();
                        m_Comm.DiscardOutBuffer();
                        m_Comm.Write(p_strSend);
                        
                        // ReadLine blocks up to ReadTimeout and strips the terminator, which is
                        // added back; e.g. the line ABC12 becomes ABC12\r\n, length 7.
                        p_strRecive = m_Comm.ReadLine() + "\r\n";
                        Thread.Sleep(1);

                        // A reply containing 0%%000 anywhere skips the echo and length checks
                        // below.
                        if (p_strRecive.IndexOf("0%%000") == -1)
                        {
                            //返答がエラー時のコードであった場合
                            if (p_strRecive.IndexOf("0%%") >= 0)
                            {
                                // Keeps the text from the last 0%% onward, e.g. XX0%%005\r\n
                                // becomes 0%%005\r\n, so the caller sees the code the device
                                // returned.
                                p_strRecive = p_strRecive.Substring(p_strRecive.LastIndexOf("0%%"));
                                // ErrNo codes: -1 port closed, -2 exception such as a read
                                // timeout, or the port stayed busy, -3 error reply or bad reply.
                                ErrNo = -3;
                                bRtn = false;
                            }
                            //受信文字 = 送信文字
                            else if (p_strRecive.Substring(0, 3).CompareTo(p_strSend.Substring(0, 3)) != 0)
                            {
                                // A reply under three characters, e.g. an empty line that is only
                                // CRLF, makes Substring throw first, so it ends in the catch with
                                // ErrNo -2 instead.
                                ErrNo = -3;
                                bRtn = false;
                                // Echo and length mismatches are both reported as the fixed code
                                // 0%%011.
                                p_strRecive = "0%%011";

                            }
                            //受信文字数
                            else if (p_strRecive.Length != p_nReciveNum)
                            {
                                // E.g. with p_nReciveNum 8, the reply ABC12\r\n (length 7) fails
                                // here even though its prefix matched.
                                ErrNo = -3;
                                bRtn = false;
                                p_strRecive = "0%%011";
                            }
                        }
                    }
                    catch    
                    {    
                        // Reached on a read timeout, a port I/O error or a Substring on too short
                        // a string; p_strRecive keeps whatever was assigned before the throw.
                        bRtn = false;
                        ErrNo = -2;
                    }
                    // Runs after both the try and the catch, so the event taken above is returned
                    // on either outcome; without it, later exchanges would wait 30 s and fail.
                    m_evEnableSend.Set();
                }
                else
                {
                    bRtn = false;
                    ErrNo = -2;
                }
            }
            else
            {
                bRtn = false;
                ErrNo = -1;
            }
            return bRtn;
        }

        //送信と受信の間にイベント処理を挟む用
        public bool StartSendAndDoEvent(string p_strSend, int p_nReciveNum, out string p_strRecive)
        {
            bool bRtn = true;
            p_strRecive = "";

            if (m_Comm.IsOpen)
            {
                //同時送信防止
                if (m_evEnableSend.WaitOne(30000, false))
                {
                    ErrNo = 0;
                    try
                    {
                        // Unlike StartSend, the input and output buffers are not discarded before
                        // this write.
                        m_Comm.Write(p_strSend);

                        Stopwatch sw = new Stopwatch();

                        // The loop below waits until p_nReciveNum - 2 bytes are buffered (the two
                        // being the CRLF), e.g. 10 means 8 bytes, or until ReadTimeout ms have
                        // elapsed.
                        sw.Start();

                        //受信データが揃うかタイムアウトまで待つ
                        while (m_Comm.BytesToRead < (p_nReciveNum - 2)
                        && sw.Elapsed.TotalMilliseconds < m_Comm.ReadTimeout)
                        { 
                            // Pumps the UI message queue so the window stays responsive; UI
                            // handlers can run inside this call while it still holds
                            // m_evEnableSend.
                            Application.DoEvents();
                            Thread.Sleep(1);
                        }

                        // On timeout nothing is read and p_strRecive stays empty, which fails the
                        // length check below, e.g. 0 against 10 gives ErrNo -3.
                        if (sw.Elapsed.TotalMilliseconds < m_Comm.ReadTimeout)
                        {
                            // If the counted bytes arrived but the terminator has not, ReadLine
                            // can still block for up to another ReadTimeout.
                            p_strRecive = m_Comm.ReadLine()+"\r\n";
                        }

                        Thread.Sleep(1);
                        if (p_strRecive.IndexOf("0%%000") == -1)
                        {
                            //返答がエラー時のコードであった場合
                            if (p_strRecive.IndexOf("0%%") >= 0)
                            {
                                p_strRecive = p_strRecive.Substring(p_strRecive.LastIndexOf("0%%"));
                                ErrNo = -3;
                                bRtn = false;
                            }
                            //受信文字数
                            else if (p_strRecive.Length != p_nReciveNum)
                            {
                                // Here the length is checked before the echo prefix, so an empty
                                // reply after a timeout never reaches Substring.
                                ErrNo = -3;
                                bRtn = false;
                                // Mismatches are replaced by 0%%000 here, whereas StartSend
                                // substitutes 0%%011.
                                p_strRecive = "0%%000";
                            }
                            //受信文字 = 送信文字
                            else if (p_strRecive.Substring(0, 3).CompareTo(p_strSend.Substring(0, 3)) != 0)
                            {
                                ErrNo = -3;
                                bRtn = false;
                                p_strRecive = "0%%000";
                            }
                        }

                    }
                    catch
                    {
                        bRtn = false;
                        ErrNo = -2;
                    }
                    m_evEnableSend.Set();
                }
                else
                {
                    bRtn = false;
                    ErrNo = -2;
                }
            }
            else
            {
                bRtn = false;
                ErrNo = -1;
            }
            return bRtn;
        }

        //受信イベントの発生イベント(受信を待たずに発生する)で、別スレッ
        //ドからの受信要求に対して受信完了を伝える
        private void DataRecive(object sender, SerialDataReceivedEventArgs e)
        {
            int nLen;

            // Reads only while no exchange is running and holds the event meanwhile, so it does not
            // consume reply bytes that StartSend is waiting for.
            if (m_evEnableSend.WaitOne(0, false))
            {
                // WaitOne(0) does not block: during an exchange this handler returns at once and
                // leaves the bytes for the sender's ReadLine.
                SerialPort sp = (SerialPort)sender;
                byte[] rbuf = new byte[1024];
            
                if ( sp.BytesToRead > 0 )
                {
                    // Reads at most 1024 bytes per event; any remainder stays buffered for a later
                    // event.
                    nLen = sp.Read(rbuf, 0, 1024);
                    m_strErrTmpData += System.Text.Encoding.GetEncoding("Shift_JIS").GetString(rbuf,0,nLen);

                    // E.g. chunks AB0%%0 and then 12\r\n: the first is held, and the second
                    // completes AB0%%012\r\n, which is cut to 0%%012\r\n and published.
                    if ( m_strErrTmpData.IndexOf("\r\n" ) >= 0 )
                    {
                        //返答がエラー時のコードであった場合
                        if ( m_strErrTmpData.IndexOf("0%%" ) >= 0)
                        {
                            m_strErrTmpData = m_strErrTmpData.Substring(m_strErrTmpData.LastIndexOf("0%%"));
                        }
                        m_strErrData = m_strErrTmpData;
                        m_strErrTmpData = "";
                    }
                }
                // Returns the event taken by WaitOne(0) so a waiting sender can proceed.
                m_evEnableSend.Set();
            }
        }


        public void BufferClear()
        {
            m_Comm.DiscardInBuffer();
        }
        
    }
}
