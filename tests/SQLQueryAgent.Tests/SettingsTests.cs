/*
 * Checks that frmSettings' OK writes font and colours to the program's settings.xml and that a new
 * frmMain reads them back, that XMLSave reports errors through XMLSaveError without changing the
 * file, and that saving over duplicated blocks keeps only the saved values. Each test gets its own
 * temporary file, and Dispose deletes it together with the program's settings file. Errors from
 * every XMLSave made by NewXmlSave collect in one list, so assertions index into it in the order
 * the failures happen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SQLQueryAgent;
using Xunit;
using static SQLQueryAgent.Tests.TestUtil;

namespace SQLQueryAgent.Tests
{
    /// <summary>
    /// The settings dialog, the settings file it writes and the start that reads it.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        // The file the program itself reads and writes.
        static readonly string ProgramSettings = Path.Combine(Application.StartupPath, "settings.xml");
        /// <summary>
        /// xUnit builds a new instance per test, so each test has its own temporary file.
        /// </summary>
        readonly string file = Path.GetTempFileName();
        readonly List<string> errors = new List<string>();

        public void Dispose()
        {
            File.Delete(file);
            File.Delete(ProgramSettings);
        }

        XMLSave NewXmlSave()
        {
            XMLSave xml = new XMLSave();
            // Only instances made here feed errors, so Assert.Empty(errors) checks just those.
            xml.XMLSaveError += errors.Add;
            return xml;
        }

        [Fact]
        public void SettingsDialogSavesWhatTheNextStartUses()
        {
            // Removing the file first makes cmdOK_Click take the branch that creates default
            // settings before saving.
            File.Delete(ProgramSettings);
            Font font = new Font(FontFamily.GenericMonospace, 14f, FontStyle.Bold);
            using (frmSettings settings = new frmSettings())
            {
                settings.RtbFont = font;
                settings.FontColorSQL = Color.Green;
                settings.FontColorTSQL = Color.Orange;
                settings.FontColorVars = Color.Purple;
                Click(settings, "cmdOK_Click");
                Assert.Equal(DialogResult.OK, settings.DialogResult);
            }

            Hashtable htFont = NewXmlSave().FontSettings(ProgramSettings);
            Assert.Equal(font.FontFamily.Name, htFont["family"]);
            // Values come back as strings: size 14f is read as "14" and FontStyle.Bold by its name
            // "Bold".
            Assert.Equal("14", htFont["size"]);
            Assert.Equal("Bold", htFont["style"]);
            // Colours are stored as the decimal text of their ARGB integer.
            Assert.Equal(Color.Orange.ToArgb().ToString(), NewXmlSave().SyntaxSettings(ProgramSettings)["color_tsql"]);

            // Even with the login cancelled, the new frmMain must show the saved font and colours.
            using (frmMain main = StartMain(Cancel))
            {
                Font editorFont = Get<RichTextBox>(main, "rtbQuery").Font;
                // privHighlightColors holds the colours in the same order as the dialog's SQL,
                // T-SQL and data type buttons.
                Color[] colors = Get<Color[]>(main, "privHighlightColors");
                Assert.Equal(font.FontFamily.Name, editorFont.FontFamily.Name);
                Assert.Equal(14f, editorFont.Size);
                Assert.Equal(FontStyle.Bold, editorFont.Style);
                Assert.Equal(new[] { Color.Green.ToArgb(), Color.Orange.ToArgb(), Color.Purple.ToArgb() },
                    new[] { colors[0].ToArgb(), colors[1].ToArgb(), colors[2].ToArgb() });
            }
            Assert.Empty(errors);
        }

        [Fact]
        public void ErrorsAreReportedAndLeaveTheFileAsItWas()
        {
            XMLSave xml = NewXmlSave();
            // A missing file gives null and the first error; each later failure adds the next
            // entry to errors.
            File.Delete(file);
            Assert.Null(xml.FontSettings(file));
            Assert.Contains("existiert nicht", errors[0]);

            // A file without a font element also gives null, with an error naming the missing
            // element.
            File.WriteAllText(file, "<settings><syntax><color_sql>1</color_sql></syntax></settings>");
            Assert.Null(xml.FontSettings(file));
            Assert.Contains("kein Element \"font\"", errors[1]);

            // A font table without "style" is rejected with an error naming that key.
            Hashtable noStyle = new Hashtable();
            noStyle.Add("family", "Arial");
            noStyle.Add("size", 10);
            xml.SaveFontSettings(file, noStyle);
            Assert.Contains("\"style\"", errors[2]);

            // CreateDefaultSettings refuses an existing file, and the check on the file text
            // proves that the failed calls above left it unchanged.
            xml.CreateDefaultSettings(file, false);
            Assert.Contains("existiert", errors[3]);
            Assert.Equal("<settings><syntax><color_sql>1</color_sql></syntax></settings>", File.ReadAllText(file));
        }

        [Fact]
        public void SavingOverTwoAdjacentBrokenBlocksKeepsOnlyTheSavedOne()
        {
            // Two font blocks and two syntax blocks, the first of each incomplete; after saving,
            // reading back must yield exactly the saved values.
            File.WriteAllText(file, "<settings><font><family>A</family><size>9</size></font><font><family>B</family><size>8</size><style>Italic</style></font>"
                + "<syntax><color_sql>1</color_sql></syntax><syntax><color_sql>2</color_sql><color_tsql>3</color_tsql><color_vars>4</color_vars></syntax></settings>");
            XMLSave xml = NewXmlSave();
            Hashtable font = new Hashtable();
            font.Add("family", "Arial");
            font.Add("size", 11);
            font.Add("style", "Bold");
            Hashtable syntax = new Hashtable();
            syntax.Add("color_sql", 5);
            syntax.Add("color_tsql", 6);
            syntax.Add("color_vars", 7);

            xml.SaveFontSettings(file, font);
            xml.SaveSyntaxSettings(file, syntax);

            Hashtable savedFont = xml.FontSettings(file);
            Hashtable savedSyntax = xml.SyntaxSettings(file);
            // Numbers saved as integers are read back as text, so 11 comes back as "11".
            Assert.Equal(new object[] { "Arial", "11", "Bold" }, new[] { savedFont["family"], savedFont["size"], savedFont["style"] });
            Assert.Equal(new object[] { "5", "6", "7" }, new[] { savedSyntax["color_sql"], savedSyntax["color_tsql"], savedSyntax["color_vars"] });
            Assert.Empty(errors);
        }
    }
}
