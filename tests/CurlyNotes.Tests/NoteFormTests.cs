/*
 * Checks a note window's behaviour by raising its controls' protected event methods directly
 * through NoteTestHelper, then reading both the view and its NoteModel. The style dialog tests use
 * a timer to act on the dialog and close it, because OnShowStyleSettings is expected to return
 * only after the dialog closes. The feature-flag test turns its flag back off in finally.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CurlyNotes.Models;
using CurlyNotes.Services;
using CurlyNotes.ViewModels;
using CurlyNotes.Views;
using CurlyNotes.Views.Controls;
using Xunit;

namespace CurlyNotes.Tests
{
    [Collection("Notes")]
    public class NoteFormTests
    {
        /// <summary>
        /// CreateNewNote appends to the static list, so the new note is its last entry.
        /// </summary>
        private static NoteViewModel NewNote(string text)
        {
            NoteService.CreateNewNote(text);
            return NoteService.NoteViewModels.Last();
        }

        [Fact]
        public void NewNote_TextBoxHoldsTextAndEditsReachModel()
        {
            var note = NewNote("first words");

            Assert.True(note.IsOpen);
            Assert.Equal("first words", note.View.TextBox.Text);
            // Assigning Text raises TextChanged, and the assertion relies on the note copying that
            // text into the model.
            note.View.TextBox.Text = "edited words";
            Assert.Equal("edited words", note.NoteModel.Text);
        }

        [Fact]
        public void ReopenedNote_KeepsItsSavedBounds()
        {
            var note = NewNote("same size");
            note.View.Bounds = new Rectangle(60, 70, 250, 180);

            // The reopened view must take its bounds from what was kept when the note closed.
            note.OnClosing();
            note.ShowNoteView();

            Assert.Equal(new Rectangle(60, 70, 250, 180), note.View.Bounds);
        }

        [Fact]
        public void CloseBox_PressAndReleaseInside_ClosesNoteAndKeepsItListed()
        {
            var note = NewNote("to be closed");
            var closeBox = NoteTestHelper.Find<CloseBox>(note.View);

            // Both events fall at (5, 5), inside the box. CloseBox sets its flag on press and
            // calls CloseNote on a release within ClientRectangle.
            NoteTestHelper.Mouse(closeBox, "OnMouseDown", 5, 5);
            NoteTestHelper.Mouse(closeBox, "OnMouseUp", 5, 5);

            Assert.False(note.IsOpen);
            Assert.False(note.NoteModel.IsOpen);
            // Closing is not deleting, so the note stays in the list.
            Assert.Contains(note, NoteService.NoteViewModels);
        }

        [Fact]
        public void CloseBox_ReleaseOutside_LeavesNoteOpen()
        {
            var note = NewNote("stays open");
            var closeBox = NoteTestHelper.Find<CloseBox>(note.View);

            NoteTestHelper.Mouse(closeBox, "OnMouseDown", 5, 5);
            // A release at Width + 5 falls outside ClientRectangle, so CloseBox clears its flag
            // without closing the note.
            NoteTestHelper.Mouse(closeBox, "OnMouseUp", closeBox.Width + 5, 5);

            Assert.True(note.IsOpen);
        }

        [Fact]
        public void DragBar_Drag_MovesNoteBoundsByPointerMovement()
        {
            var note = NewNote("moved");
            note.View.Location = new Point(100, 100);
            var dragBar = NoteTestHelper.Find<DragBar>(note.View);

            // A press at (10, 5) and a move to (40, 25) shift the note by (30, 20), from (100,
            // 100) to (130, 120). The move to (90, 85) after the release must not shift it
            // further.
            NoteTestHelper.Mouse(dragBar, "OnMouseDown", 10, 5);
            NoteTestHelper.Mouse(dragBar, "OnMouseMove", 40, 25);
            NoteTestHelper.Mouse(dragBar, "OnMouseUp", 40, 25);
            NoteTestHelper.Mouse(dragBar, "OnMouseMove", 90, 85);

            Assert.Equal(new Point(130, 120), note.NoteModel.Bounds.Location);
        }

        [Fact]
        public void DragBar_DropWithinTenPixelsOfScreenEdges_SnapsToThem()
        {
            var note = NewNote("snapped");
            note.View.Location = new Point(100, 100);
            var dragBar = NoteTestHelper.Find<DragBar>(note.View);
            var workingArea = Screen.PrimaryScreen.WorkingArea;

            // Let H be the working-area height and h the note height. Moving by (-95, H - h - 108)
            // puts the note at x = 5 and y = H - h - 8, each within ten pixels of an edge, so it
            // is expected to snap to 0 and H - h.
            NoteTestHelper.Mouse(dragBar, "OnMouseDown", 0, 0);
            NoteTestHelper.Mouse(dragBar, "OnMouseMove", -95, workingArea.Height - note.View.Height - 108);

            Assert.Equal(new Point(0, workingArea.Height - note.View.Height), note.NoteModel.Bounds.Location);
        }

        [Fact]
        public void ResizeBox_Drag_ResizesNoteByPointerMovementDownTo150By29()
        {
            var note = NewNote("resized");
            var size = note.View.Size;
            var resizeBox = NoteTestHelper.Find<ResizeBox>(note.View);

            NoteTestHelper.Mouse(resizeBox, "OnMouseDown", 5, 5);
            // Moving from (5, 5) to (55, 45) grows the note by 50 by 40.
            NoteTestHelper.Mouse(resizeBox, "OnMouseMove", 55, 45);
            Assert.Equal(size + new Size(50, 40), note.NoteModel.Bounds.Size);

            // A move far past the top-left is expected to clamp the size at the 150 by 29 minimum.
            NoteTestHelper.Mouse(resizeBox, "OnMouseMove", -1000, -1000);
            NoteTestHelper.Mouse(resizeBox, "OnMouseUp", -1000, -1000);
            Assert.Equal(new Size(150, 29), note.NoteModel.Bounds.Size);
        }

        [Fact]
        public void NoteMenu_CaseItemsChangeTextAndDuplicateAddsNoteWithSameText()
        {
            var flag = ConfigurationService.Configuration.FeatureFlags
                .Single(x => x.Name == FeatureFlagName.USE_NOTE_UTILS);
            // The flag is enabled before the note is created. The configuration is static, so
            // finally turns the flag off again for later tests.
            flag.Enabled = true;
            var note = NewNote("Mixed Case");
            var menu = (ContextMenuStrip)typeof(NoteForm)
                .GetField("contextMenuStrip", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(note.View);
            try
            {
                var menuBox = NoteTestHelper.Find<MenuBox>(note.View);
                // A press and release on the MenuBox is expected to show the note's context menu.
                NoteTestHelper.Mouse(menuBox, "OnMouseDown", 5, 5);
                NoteTestHelper.Mouse(menuBox, "OnMouseUp", 5, 5);
                Assert.True(menu.Visible);

                menu.Items["uppercaseNoteTextMenuItem"].PerformClick();
                Assert.Equal("MIXED CASE", note.View.TextBox.Text);
                Assert.Equal("MIXED CASE", note.NoteModel.Text);
                menu.Items["lowercaseNoteTextMenuItem"].PerformClick();
                Assert.Equal("mixed case", note.View.TextBox.Text);
                Assert.Equal("mixed case", note.NoteModel.Text);

                var count = NoteService.NoteViewModels.Count;
                // Duplicating appends a new last note that carries the current, lowercased text.
                menu.Items["duplicateNoteMenuItem"].PerformClick();
                Assert.Equal(count + 1, NoteService.NoteViewModels.Count);
                Assert.Equal("mixed case", NoteService.NoteViewModels.Last().NoteModel.Text);
            }
            finally
            {
                menu.Close();
                flag.Enabled = false;
            }
        }

        [Fact]
        public void StyleForm_ColourAndOpacityChosen_ReachModelAndOpenNote()
        {
            var note = NewNote("restyled");
            // The tick runs while the style dialog is shown. It picks the third colour and 60
            // percent, then closes the dialog so that OnShowStyleSettings returns.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                var style = Application.OpenForms.OfType<StyleForm>().Single();
                ((RadioButton)NoteTestHelper.Find<FlowLayoutPanel>(style).Controls[2]).Checked = true;
                NoteTestHelper.Find<NumericUpDown>(style).Value = 60;
                style.Close();
            };
            timer.Start();

            note.OnShowStyleSettings();

            Assert.Equal(2, note.NoteModel.ColorScheme);
            Assert.Equal(ColorSchemeService.NoteColors[2], note.View.BackColor);
            // The opacity is a double computed as 60 / 100.0, so it is compared to three decimal
            // places.
            Assert.Equal(0.6, note.NoteModel.Opacity, 3);
            Assert.Equal(0.6, note.View.Opacity, 3);
        }

        [Fact]
        public void StyleForm_NoteWithoutFontInfo_StartsFromTheNoteFont()
        {
            var note = NewNote("no font info");
            // With no FontInfo, the dialog is expected to start from the view's TextFont, which is
            // read back from the button text as the font name plus ", 10pt".
            note.NoteModel.FontInfo = null;
            string fontText = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    var style = Application.OpenForms.OfType<StyleForm>().Single();
                    fontText = style.Controls["fontButton"].Text;
                    style.Close();
                };
                timer.Start();

                note.OnShowStyleSettings();
            }

            Assert.Equal(note.View.TextFont.Name + ", 10pt", fontText);
        }

        [Fact]
        public void ListNote_LoadsAndShowsItsChromeWithoutATextBox()
        {
            // ColorScheme is set before Show because painting the chrome reads the note's
            // ColorScheme, as CloseBox_Paint does.
            var form = new NoteForm(NoteType.List)
            {
                ColorScheme = new ColorSchemeModel(ColorSchemeService.NoteColors[1], ColorSchemeService.TextColors[1])
            };

            form.Show();
            // Deactivating and then activating again must leave the drag bar shown.
            NoteTestHelper.Call(form, "OnDeactivate", System.EventArgs.Empty);
            NoteTestHelper.Call(form, "OnActivated", System.EventArgs.Empty);

            Assert.Equal(ColorSchemeService.NoteColors[1], form.BackColor);
            Assert.True(NoteTestHelper.Find<DragBar>(form).Visible);
            form.Close();
        }
    }
}
