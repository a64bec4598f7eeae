/*
 * Holds the application's shared state and helpers: communication and range constants, the single
 * CommProc and SystemInfo instances, and the text lookup that localizes forms. Text comes from
 * resources named RES plus a seven-digit number. That number is LangResBase (0, or
 * D_LANGUAGE_OFFSET when ReadIni finds a nonzero Language) plus the number stored in a control's
 * Tag, so one Tag selects the text for either language. InitFormDisp walks a form's control tree
 * and sets the text of controls, tab pages, menu items, toolbar buttons and list columns whose Tag
 * is set. SystemInfo stores four settings in an INI file through the Win32Api profile functions
 * and reads the device list file.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Collections;

namespace PURP_SupportSoft.Module
{

    public class Common
    {
        // 定  数
        public static string   D_DEVICE_LIST_FILE   =    "cbvl.lst";
        public static string   D_KIND_NAME          =    "RP-C1";
        public static string   D_INI_FILE           =    "PURP.ini";
        public static int      D_COMM_TIME_OUT      =    5000;

        public static int      D_COMM_TIME_OUT_SHORT  = 3000;

        public static int      D_COMM_SPEED         =   9600;
        public static Parity   D_COMM_PARITY        = Parity.None;
        public static int      D_COMM_DATA_BITS     =     8;
        public static StopBits D_COMM_STOP_BITS     = StopBits.One;
        public static int      D_COMM_BUFF_SIZE     = 32768;
        /// <summary>
        /// E.g. Tag 64 looks up RES0000064 when Language is 0 and RES0010064 otherwise.
        /// </summary>
        public static int      D_LANGUAGE_OFFSET    = 10000;

        public static Size     D_SZ_PRINT_SPACE        = new Size(30,30);
        public static int      D_PRINT_LINE_HEIGHT     = 22;

        public static int      D_ACC_Def = 1;

        public static double   TIM_Max  = 9.9;
        public static double   TIM_Min  = 0;
        public static double   TIM_Def  = 3;

        public static double   Para_TIM_Max = 9.9;
        public static double   Para_TIM_Min = 0;
        public static double   Para_TIM_Def = 0;

        public static int     Para_SEL_Def1 = 0;
        public static int     Para_SEL_Def2 = 0;

        public static int      Stroke_MAX = 300;

        //Plus
        public static int      D_COMM_PLUS = 236;

        public static int      D_COMM_STLIMIT_Max = 1000;
        public static int      D_COMM_STLIMIT_Min = 0;
        public static int      D_COMM_STLIMIT_Def = 1000;

        public static int      D_COMM_SELECTED_LANG = 0;

        public static ArrayList D_COMM_PLUSes = new ArrayList();

        /// <summary>
        /// Of these fields, ReadIni and WriteIni move only nLanguage, nDispMmUnit, nPort and
        /// nPortOccupy through the INI file.
        /// </summary>
        public class SystemInfo
        {
            public StringBuilder strFlg = new StringBuilder(200);
            public StringBuilder strVari = new StringBuilder(200);
            public StringBuilder strPosVari = new StringBuilder(200);

            public int           nAxisNum;
            public int           nDispMmUnit;
            public int           nCalcMethod;
            public int           nLanguage;
            public int           nPort;
            public int           nPortOccupy;
            public int           nJogAcc;
            public int           nMoveVel;
            public int           nMoveAcc;
            public long          nZWaitPos;

            /// <summary>
            /// Returns true when the header line matches and at least one section count parses as
            /// an integer; a missing file returns false without a message.
            /// </summary>
            public bool CreateList()
            {
                bool bRtn = false;
                // The list file is looked up beside the executable, not in the user data folder.
                string strPath = System.Windows.Forms.Application.StartupPath + "\\" + D_DEVICE_LIST_FILE;
                if (System.IO.File.Exists(strPath))
                {
                    StreamReader st 
                     = new StreamReader(strPath, System.Text.Encoding.GetEncoding("shift_jis"));
                    try
                    {
                        int nNum = 0;
                        string strData = st.ReadLine();
                        // Any other first line shows a fixed English message and returns false;
                        // the finally block below still closes the reader.
                        if (strData != "PU-C1,List")
                        {
                            MessageBox.Show("Error List File Read!");
                            return bRtn;
                        }

                        //エラーリスト
                        if (int.TryParse(st.ReadLine().Split(',')[1], out nNum))
                        {
                            // Each section starts with a line whose second comma-separated field
                            // is a line count, e.g. X,3 consumes the next three lines; a count
                            // that does not parse consumes nothing, so the following line is read
                            // as the next section header.
                            string[] strData1 = new string[nNum];
                            for (int i = 0; i < nNum; i++)
                            {
                                // Past end of file ReadLine returns null, which is stored without
                                // error; the next section header then fails on Split and lands in
                                // the catch.
                                strData1[i] = st.ReadLine();
                            }
                            bRtn = true;
                        }

                        //備考
                        if (int.TryParse(st.ReadLine().Split(',')[1], out nNum))
                        {
                            string[] strData2 = new string[nNum];
                            for (int i = 0; i < nNum; i++)
                            {
                                strData2[i] = st.ReadLine();
                            }
                            bRtn = true;
                        }

                        //条件
                        if (int.TryParse(st.ReadLine().Split(',')[1], out nNum))
                        {
                            string[] strData3 = new string[nNum];
                            for (int i = 0; i < nNum; i++) 
                            {
                                strData3[i] = st.ReadLine();
                            }
                            bRtn = true;
                        }

                        //位置検索
                        if (int.TryParse(st.ReadLine().Split(',')[1], out nNum))
                        {
                            string[] strData4 = new string[nNum];
                            for (int i = 0; i < nNum; i++)
                            {
                                strData4[i] = st.ReadLine();
                            }
                            bRtn = true;
                        }

                        //器種名
                        if (int.TryParse(st.ReadLine().Split(',')[1], out nNum))
                        {
                            string[] strData5 = new string[nNum];
                            for (int i = 0; i < nNum; i++)
                            {
                                strData5[i] = st.ReadLine();
                            }
                            bRtn = true;
                        }

                        //変数名
                        if (int.TryParse(st.ReadLine().Split(',')[1], out nNum))
                        {
                            string[] strData6 = new string[nNum];
                            for (int i = 0; i < nNum; i++)
                            {
                                strData6[i] = st.ReadLine();
                            }
                            bRtn = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A header without a comma also ends here, with IndexOutOfRangeException;
                        // bRtn stays true if an earlier section already parsed.
                        MessageBox.Show(ex.Message + "\r\nCreateDeviceList( ArrayList p_arrList )", System.Windows.Forms.Application.ProductName);
                    }
                    finally
                    {
                        // Also runs on the early return above, so the file is closed on that path
                        // too.
                        st.Close();
                    }
                }
                return bRtn;
            }

            public void ReadIni()
            {
                // The per-user copy under UserAppDataPath wins when present; otherwise the INI
                // beside the executable is read, which WriteIni does not write.
                string strIni = System.Windows.Forms.Application.UserAppDataPath;
                if (!System.IO.File.Exists(strIni + "\\" + D_INI_FILE))
                {
                    strIni = System.Windows.Forms.Application.StartupPath + "\\" + D_INI_FILE;
                }
                else
                {
                    strIni = strIni + "\\" + D_INI_FILE;
                }

                // GetPrivateProfileInt returns the default 0 when the file or key is absent, so a
                // first run gets Language 0 and LangResBase 0.
                nLanguage   = Win32Api.GetPrivateProfileInt("Display", "Language", 0, strIni);
                nDispMmUnit = Win32Api.GetPrivateProfileInt("Display", "DispMmUnit", 0, strIni);
                nPort   = Win32Api.GetPrivateProfileInt("Com", "PortNo", 0, strIni);
                nPortOccupy = Win32Api.GetPrivateProfileInt("Com", "PortOccupy", 0, strIni);
                //Language
                if( nLanguage == 0 ) LangResBase = 0;
                else                 LangResBase = D_LANGUAGE_OFFSET;
            }

            //ini
            public void WriteIni()
            {
                // Writes only to the per-user folder, so after the first save ReadIni no longer
                // reads the file beside the executable.
                string strIni = System.Windows.Forms.Application.UserAppDataPath;

                if (!System.IO.File.Exists(strIni + "\\" + D_INI_FILE))
                {
                    // The stream from File.Create is closed at once so it does not hold the file
                    // open while the profile calls write to it.
                    File.Create(strIni + "\\" + D_INI_FILE).Close();
                }

                strIni = strIni + "\\" + D_INI_FILE;

                // Values are stored as decimal text, which GetPrivateProfileInt in ReadIni parses
                // back.
                Win32Api.WritePrivateProfileString("Display", "Language", nLanguage.ToString(), strIni);
                Win32Api.WritePrivateProfileString("Display", "DispMmUnit", nDispMmUnit.ToString(), strIni);
                Win32Api.WritePrivateProfileString("Com",     "PortNo", nPort.ToString(), strIni);
                Win32Api.WritePrivateProfileString("Com",     "PortOccupy", nPortOccupy.ToString(), strIni);
            }
        }

        public class ErrorInfo
        {
            public ArrayList arrMain = new ArrayList();
            public ArrayList arrRcpu = new ArrayList();
        }
        public class ErrorData
        {
            public string   strNo = "";
            public string   strContents = "";
        }

        public enum OS_Type
        {
            Japanese = 0,
            English  = 1,
        }

        public class TmpTagPage
        {
            public int      nIndex;
            public TabPage  Page;
        }

        public class Parameter
        {
            public string   nkisyuSpeed;
            public long     nkisyuStroke;
            public long     nVel1CW;
            public long     nVel1CCW;
            public long     nVel2CW;
            public long     nVel2CCW;
            public long     nVel3CW;
            public long     nVel3CCW;
            public long     nVel4CW;
            public long     nVel4CCW;
            public long     nACC_CW;
            public long     nACC_CCW;
            public double   nTimer;
            public int      nType;
            public int      nAdvStroke1;
            public int      nAdvStroke2;
            public string   MoveStart1;
            public string   MoveStart2;
            public double   TimTime1;
            public double   TimTime2;
            public string   MoveMode;

            public ArrayList arrDetail = new ArrayList();
        }

        public enum DropFileType
        {
            Parameter = 0,
            Non = 1
        }

        public class DetailParam
        {
            public void Copy(Common.DetailParam p_Param)
            {

            }
        }

        /// <summary>
        /// Num equals the count of the entries before it (0 to 9), so it can size an array indexed
        /// by this enum.
        /// </summary>
        public enum FileReadPara
        {
            ACCa = 0,
            ACCb = 1,
            TYPE = 2,
            STLIMIT = 3,
            TIM45 = 4,
            SW1 = 5,
            SW2 = 6,
            SW1TIM = 7,
            SW2TIM = 8,
            MOVEMODE = 9,//Move Mode 
            Num = 10
        }

        public enum ReadMode
        {
            File = 0,
            CT_Read = 1
        }

        public enum PrintMode
        {
            Position = 0,
            Program = 1
        }

        public class PrintInfo
        {
            public string strFile = "";
            public ArrayList arrDeviceData;
            public Parameter Parameter;
            public int nCurrentPage;
            public int nCurrentNo;
            public int nStartPos;
            public int nEndPos;
            public PrintMode PrintMode;
        }

        private delegate void UpdateComboList();

        /// <summary>
        /// Either 0 or D_LANGUAGE_OFFSET, set by ReadIni; GetResourceStr adds it to every resource
        /// number.
        /// </summary>
        public static int          LangResBase = 0;
        public static ErrorInfo    g_ErrorList = new ErrorInfo();

        /// <summary>
        /// A single shared port wrapper, built with an unopened SerialPort when Common is first
        /// used; PortOpen must succeed before any exchange.
        /// </summary>
        public static CommProc   g_Comm = new CommProc();
        public static SystemInfo g_SystemInfo = new SystemInfo();
        public static int    g_OsType = 0;


        /// <summary>
        /// The sum is formatted as seven digits, e.g. base 10000 and number 64 give RES0010064;
        /// ResourceManager.GetString returns null when no resource has that name.
        /// </summary>
        public static string GetResourceStr(int p_nResNo)
        {
            string strResNo = string.Format("RES{0:0000000}", LangResBase + p_nResNo);
            return global::PURP_SupportSoft.Properties.Resources.ResourceManager.GetString(strResNo);
        }

        public static void InitFormDisp(Form p_Form)
        {
            // The form's own caption comes from its Tag before its controls are visited.
            p_Form.Text = GetTextFromTag(p_Form.Tag, p_Form.Text);

            if (p_Form.Controls.Count > 0)
            {
                InitControlDisp(p_Form.Controls);
            }
        }

        public static void InitControlDisp(Control.ControlCollection p_Controls)
        {
            // Children are handled before the control itself, to any depth, so controls inside
            // panels and group boxes are covered.
            foreach (Control each in p_Controls)
            {
                if (each.Controls.Count > 0)
                {
                    InitControlDisp(each.Controls);
                }

                if (each is TabControl)//タブテキスト取得
                {
                    // A TabControl's pages are also in its Controls, so the recursion above has
                    // already set them once; this loop sets them again from the same Tag.
                    TabControl tab = (TabControl)each;

                    for (int i = 0; i < tab.TabPages.Count; i++)
                    {
                        tab.TabPages[i].Text = GetTextFromTag(tab.TabPages[i].Tag, tab.TabPages[i].Text);
                    }
                }
                else if (each is MenuStrip)//メニューのテキスト取得
                {
                    // MenuStrip derives from ToolStrip, so this branch must come before the
                    // ToolStrip test, or menus would be handled as toolbars.
                    foreach (ToolStripItem m in ((MenuStrip)each).Items)
                    {
                        m.Text = GetTextFromTag(m.Tag, m.Text);

                        //コンテキストメニューは再帰的に探索する
                        if (m is ToolStripMenuItem) InitControlMenu(((ToolStripMenuItem)m).DropDownItems);
                    }
                }
                else if (each is ToolStrip)//ボタン表示
                {
                    ToolStrip tool = (ToolStrip)each;

                    for (int i = 0; i < tool.Items.Count; i++)
                    {
                        // Only ToolStripButton items change; labels, separators and drop-down
                        // buttons keep their text.
                        if (tool.Items[i] is ToolStripButton)
                        {
                            if (tool.Items[i].DisplayStyle == ToolStripItemDisplayStyle.Text)
                            {
                                // The default is the tooltip, so a text-only button with an empty
                                // Tag shows its tooltip text as its label.
                                tool.Items[i].Text = GetTextFromTag(tool.Items[i].Tag, tool.Items[i].ToolTipText);
                            }
                            // Every button's tooltip is looked up, whatever its display style.
                            tool.Items[i].ToolTipText = GetTextFromTag(tool.Items[i].Tag, tool.Items[i].ToolTipText);
                        }
                    }
                }
                else if (each is ListView)//リスト
                {
                    // Column headers are not controls, so the recursion does not reach them; they
                    // are set here instead.
                    foreach (ColumnHeader lv in ((ListView)each).Columns)
                    {
                        lv.Text = GetTextFromTag(lv.Tag, lv.Text);
                    }
                }
                else
                {
                    // Any other control, e.g. a label, button or group box, takes its Text from
                    // its own Tag.
                    each.Text = GetTextFromTag(each.Tag, each.Text);
                }
            }
        }

        public static void InitControlMenu(ToolStripItemCollection p_Collection)
        {
            // Submenus are handled before the item itself; entries that are not ToolStripMenuItem,
            // e.g. separators, are skipped.
            for (int i = 0; i < p_Collection.Count; i++)
            {
                if (p_Collection[i] is ToolStripMenuItem)
                {
                    ToolStripMenuItem item = (ToolStripMenuItem)p_Collection[i];

                    if (item.DropDownItems.Count > 0)
                    {
                        InitControlMenu(item.DropDownItems);
                    }
                    item.Text = GetTextFromTag(item.Tag, item.Text);
                }
            }
        }

        /// <summary>
        /// Only a null or empty Tag keeps strDefault; a Tag that is not an integer leaves nTmpTag
        /// at 0, e.g. with LangResBase 0 it looks up RES0000000.
        /// </summary>
        public static string GetTextFromTag( object p_Tag, string strDefault )
        {
            int nTmpTag = 0;
            string strRtn = strDefault;
            if (p_Tag != null && p_Tag.ToString() != "")
            {
                int.TryParse(p_Tag.ToString(), out nTmpTag);
                // If no resource has that name, the result is null rather than strDefault.
                strRtn = GetResourceStr(nTmpTag);
            }
            return strRtn;
        }

        /// <summary>
        /// Shows the message with only an OK button and always returns DialogResult.None.
        /// </summary>
        public static DialogResult DispMessage( int p_nMsgNo )
        {
            MessageBox.Show(GetResourceStr(p_nMsgNo), Application.ProductName);
            return DialogResult.None;
        }

        public static DialogResult DispMessage( int p_nMsgNo, MessageBoxButtons p_Button )
        {
            // Returns the button the user pressed, unlike the single-argument overload.
            return MessageBox.Show(GetResourceStr(p_nMsgNo), Application.ProductName, p_Button);
        }

        /// <summary>
        /// Removes the final character, e.g. 12, becomes 12; an empty string gives an empty string,
        /// and null throws on Length.
        /// </summary>
        public static string DeleteLastChar(string p_strData)
        {
            string strRtn = "";

            if (p_strData.Length > 0)
            {
                strRtn = p_strData.Substring(0, p_strData.Length - 1);
            }

            return strRtn;
        }
    }
}
