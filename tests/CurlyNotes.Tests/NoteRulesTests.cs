/*
 * Checks note titles, pasting with an empty clipboard, and the chromeless note mode behind a
 * feature flag.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CurlyNotes.Models;
using CurlyNotes.Services;
using CurlyNotes.ViewModels;
using Xunit;

namespace CurlyNotes.Tests
{
    [Collection("Notes")]
    public class NoteRulesTests
    {
        /// <summary>
        /// The 30-character text keeps its first 25 characters and gains "...". An empty text gets
        /// a placeholder, and only the part before the first line break is used.
        /// </summary>
        [Theory]
        [InlineData("", "- empty -")]
        [InlineData("Shopping\r\nmilk", "Shopping")]
        [InlineData("abcdefghijklmnopqrstuvwxyz0123", "abcdefghijklmnopqrstuvwxy...")]
        public void Title_IsFirstLineCutAfter25Characters(string text, string title)
        {
            var note = new NoteViewModel(new NoteModel { Text = text, IsOpen = false });

            Assert.Equal(title, note.Title);
        }

        [Fact]
        public void PasteIntoNewNote_EmptyClipboard_AddsNoNote()
        {
            Clipboard.SetText("copied before clearing");
            Clipboard.Clear();
            // This confirms that the clipboard really holds nothing before the paste.
            Assert.Null(Clipboard.GetDataObject());
            var count = NoteService.NoteViewModels.Count;

            NoteService.PasteIntoNewNote();

            Assert.Equal(count, NoteService.NoteViewModels.Count);
        }

        [Fact]
        public void ChromelessNote_ShowsLabelAndEditsInTextBoxUntilEscape()
        {
            var flag = ConfigurationService.Configuration.FeatureFlags
                .Single(x => x.Name == FeatureFlagName.USE_CHROMELESS_NOTES);
            flag.Enabled = true;
            NoteService.CreateNewNote("chromeless");
            var note = NoteService.NoteViewModels.Last();
            try
            {
                var view = note.View;
                Assert.Equal("chromeless", view.NoteLabel.Text);
                Assert.False(view.TextBox.Visible);

                // Double-clicking the label is expected to switch to editing in the text box.
                NoteTestHelper.Call(view.NoteLabel, "OnDoubleClick", EventArgs.Empty);
                Assert.True(view.TextBox.Visible);
                view.TextBox.Text = "edited";
                // Character 27 is Escape, which should hide the text box and carry the edit to the
                // label.
                NoteTestHelper.Call(view.TextBox, "OnKeyPress", new KeyPressEventArgs((char)27));
                Assert.False(view.TextBox.Visible);
                Assert.Equal("edited", view.NoteLabel.Text);
            }
            finally
            {
                // The note is closed and the flag reset even if an assertion fails, since the
                // configuration is shared with later tests.
                note.OnClosing();
                flag.Enabled = false;
            }
        }
    }
}
