/*
 * Tests Common's static helpers: the ini round trip and the language base it sets, InitFormDisp's
 * walk over tagged controls and nested items, device-list loading, and DeleteLastChar. The tests
 * change shared statics such as LangResBase and g_SystemInfo and reset them in finally blocks.
 * Parallel runs are turned off for the whole assembly.
 */
using System.IO;
using System.Windows.Forms;
using PURP_SupportSoft.Module;
using Xunit;

// Common の静的な状態 (LangResBase, g_SystemInfo) を共有するため並列に走らせない
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PURP_SupportSoft.Tests
{
    public class CommonTests
    {
        [Fact]
        public void WriteIniThenReadIni_GivesBackSettingsAndLanguageBase()
        {
            Common.SystemInfo info = new Common.SystemInfo();
            // This is the same path as built here. The finally block deletes it, so no ini file is
            // left behind for later runs.
            string strIni = Application.UserAppDataPath + "\\" + Common.D_INI_FILE;
            try
            {
                info.nLanguage = 1;
                info.nPort = 3;
                info.nDispMmUnit = 1;
                info.WriteIni();
                // The fields are zeroed before reading, so the assertions prove that ReadIni
                // loaded the values and did not just keep leftovers.
                info.nLanguage = info.nPort = info.nDispMmUnit = 0;
                info.ReadIni();
                Assert.Equal(1, info.nLanguage);
                Assert.Equal(3, info.nPort);
                Assert.Equal(1, info.nDispMmUnit);
                // ReadIni derives Common.LangResBase from the language: 1 gives 10000 and 0 gives
                // 0.
                Assert.Equal(10000, Common.LangResBase);

                info.nLanguage = 0;
                info.WriteIni();
                info.ReadIni();
                Assert.Equal(0, info.nLanguage);
                Assert.Equal(3, info.nPort);
                Assert.Equal(0, Common.LangResBase);
            }
            finally
            {
                File.Delete(strIni);
                // LangResBase is static, so resetting it keeps the English base from leaking into
                // other tests.
                Common.LangResBase = 0;
            }
        }

        [Fact]
        public void InitFormDisp_SetsTaggedTextsInEnglishAndKeepsUntagged()
        {
            Form form = new Form();
            TabControl tab = new TabControl();
            TabPage page = new TabPage("page");
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem item = new ToolStripMenuItem("item");
            ToolStripMenuItem subItem = new ToolStripMenuItem("sub");
            ToolStrip tool = new ToolStrip();
            ToolStripButton button = new ToolStripButton("button");
            ListView list = new ListView();
            ColumnHeader column = new ColumnHeader();
            Label label = new Label();
            Label untagged = new Label();

            // Each Tag is a resource number. InitFormDisp must reach the form, a tab page, a
            // dropdown item nested in a menu, a toolbar button and a list column.
            form.Tag = "1";
            page.Tag = "2";
            tab.TabPages.Add(page);
            subItem.Tag = "3";
            item.DropDownItems.Add(subItem);
            menu.Items.Add(item);
            button.Tag = "5";
            button.DisplayStyle = ToolStripItemDisplayStyle.Text;
            tool.Items.Add(button);
            column.Tag = "6";
            list.Columns.Add(column);
            label.Tag = "7";
            untagged.Text = "untagged";
            form.Controls.AddRange(new Control[] { tab, menu, tool, list, label, untagged });

            // The base is set to the English offset before the walk. The finally block restores it
            // even if InitFormDisp throws.
            Common.LangResBase = Common.D_LANGUAGE_OFFSET;
            try
            {
                Common.InitFormDisp(form);
            }
            finally
            {
                Common.LangResBase = 0;
            }

            Assert.Equal("Support Software", form.Text);
            Assert.Equal("Port No.", page.Text);
            // The menu item and the label have no Tag, so they keep their own text.
            Assert.Equal("item", item.Text);
            Assert.Equal("Open", subItem.Text);
            Assert.Equal("Command", button.Text);
            // A tagged toolbar button gets the translation as its tooltip as well as its text.
            Assert.Equal("Command", button.ToolTipText);
            Assert.Equal("Reply length", column.Text);
            Assert.Equal("Send", label.Text);
            Assert.Equal("untagged", untagged.Text);
            // With the base back at 0, resource 64 returns the Japanese text, so the same number
            // selects the language through LangResBase.
            Assert.Equal("ポートを開けません。", Common.GetResourceStr(64));
        }

        [Fact]
        public void CreateList_TrueForShippedFileFalseWithoutFile()
        {
            string strShipped = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, Common.D_DEVICE_LIST_FILE);
            string strPath = Application.StartupPath + "\\" + Common.D_DEVICE_LIST_FILE;

            // dotnet test の testhost は SDK のフォルダから動くため、その横に出荷ファイルを置く
            File.Copy(strShipped, strPath, true);
            try
            {
                // CreateList returns true when the file is at Application.StartupPath and false
                // once it has been deleted.
                Assert.True(Common.g_SystemInfo.CreateList());
                File.Delete(strPath);
                Assert.False(Common.g_SystemInfo.CreateList());
            }
            finally
            {
                // File.Delete does nothing when the file is already gone, so this cleanup is fine
                // after the deletion above.
                File.Delete(strPath);
            }
        }

        [Fact]
        public void DeleteLastChar_RemovesLastCharacter()
        {
            Assert.Equal("ABC12", Common.DeleteLastChar("ABC123"));
            // An empty string gives back an empty string instead of throwing.
            Assert.Equal("", Common.DeleteLastChar(""));
        }
    }
}
