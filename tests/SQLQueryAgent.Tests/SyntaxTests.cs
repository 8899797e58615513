/*
 * Each test opens the main window with the login dialog cancelled, types into the query editor,
 * then reads colours back by selecting ranges and comparing ARGB values. The expected keyword
 * colours are read from the form's private highlight array; the tests show index 0 colouring SQL
 * keywords, index 2 the vars list and index 1 names such as sp_tables.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SQLQueryAgent;
using Xunit;
using static SQLQueryAgent.Tests.TestUtil;

namespace SQLQueryAgent.Tests
{
    /// <summary>
    /// Keyword colouring in the editor, typed key by key as a user does.
    /// </summary>
    public class SyntaxTests
    {
        /// <summary>
        /// Assigning SelectedText inserts at the caret and moves it past the character, so every
        /// character raises its own text change, as a keystroke would.
        /// </summary>
        static void Type(RichTextBox editor, string text)
        {
            foreach (char c in text)
                editor.SelectedText = c.ToString();
        }

        /// <summary>
        /// Selecting changes the caret and selection, so a test that types again must first reset
        /// them.
        /// </summary>
        static int ColorAt(RichTextBox editor, int start, int length)
        {
            editor.Select(start, length);
            return editor.SelectionColor.ToArgb();
        }

        [Fact]
        public void TypingColoursKeywordsInAnyCaseAndNothingElse()
        {
            using (frmMain main = StartMain(Cancel))
            {
                RichTextBox editor = Get<RichTextBox>(main, "rtbQuery");
                int sql = Get<Color[]>(main, "privHighlightColors")[0].ToArgb();
                int plain = editor.ForeColor.ToArgb();

                // "a from" puts "from" at offsets 2 to 5, while "a" stays in the editor's fore
                // colour.
                Type(editor, "a from");
                Assert.Equal(plain, ColorAt(editor, 0, 1));
                Assert.Equal(sql, ColorAt(editor, 2, 4));

                editor.Text = "";
                // Keywords match in any case, so "SELECT" (0..5) and "From" (10..13) are coloured,
                // while "ab" and "cd" stay plain.
                Type(editor, "SELECT ab From cd");
                Assert.Equal(sql, ColorAt(editor, 0, 6));
                Assert.Equal(plain, ColorAt(editor, 7, 2));
                Assert.Equal(sql, ColorAt(editor, 10, 4));
                Assert.Equal(plain, ColorAt(editor, 15, 2));
            }
        }

        [Fact]
        public void KeywordTypedBeforeAnExistingBracketIsColoured()
        {
            using (frmMain main = StartMain(Cancel))
            {
                RichTextBox editor = Get<RichTextBox>(main, "rtbQuery");
                editor.Text = " count(x)";
                // With the caret at 0, "select" is inserted directly before the existing "
                // count(x)" text.
                editor.Select(0, 0);

                Type(editor, "select");
                Assert.Equal(Get<Color[]>(main, "privHighlightColors")[0].ToArgb(), ColorAt(editor, 0, 6));
            }
        }

        [Fact]
        public void NewColoursRecolourEveryKeywordAndKeepTheCaret()
        {
            using (frmMain main = StartMain(Cancel))
            {
                RichTextBox editor = Get<RichTextBox>(main, "rtbQuery");
                Type(editor, "select ab from");
                // This changes the array in place, and the editor stays unchanged until
                // RehighlightSyntax runs.
                Get<Color[]>(main, "privHighlightColors")[0] = Color.Green;
                editor.Select(0, 0);

                Call(main, "RehighlightSyntax", editor);
                Assert.Equal(0, editor.SelectionStart);
                Assert.Equal(Color.Green.ToArgb(), ColorAt(editor, 0, 6));
                Assert.Equal(editor.ForeColor.ToArgb(), ColorAt(editor, 7, 2));
                Assert.Equal(Color.Green.ToArgb(), ColorAt(editor, 10, 4));
            }
        }

        [Fact]
        public void KeywordListsComeFromSyntaxXmlBesideTheProgram()
        {
            string syntax = Path.Combine(Application.StartupPath, "syntax.xml");
            // The file must exist before the form starts. With it present, "select" stays plain
            // while "sp_tables" is still coloured.
            File.WriteAllText(syntax, "<syntax><sql>kunde</sql><vars>zahl</vars></syntax>");
            try
            {
                using (frmMain main = StartMain(Cancel))
                {
                    RichTextBox editor = Get<RichTextBox>(main, "rtbQuery");
                    Color[] colors = Get<Color[]>(main, "privHighlightColors");
                    Type(editor, "kunde select zahl sp_tables");
                    Assert.Equal(colors[0].ToArgb(), ColorAt(editor, 0, 5));
                    Assert.Equal(editor.ForeColor.ToArgb(), ColorAt(editor, 6, 6));
                    Assert.Equal(colors[2].ToArgb(), ColorAt(editor, 13, 4));
                    Assert.Equal(colors[1].ToArgb(), ColorAt(editor, 18, 9));
                }
            }
            finally
            {
                // The file is deleted so that later tests get the built-in lists.
                File.Delete(syntax);
            }
        }
    }
}
