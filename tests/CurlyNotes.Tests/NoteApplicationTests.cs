/*
 * Drives application start-up, tray-icon teardown on Exit, and the two note manager forms. The
 * tests share the static note list and the manager singletons, so they find their notes by Last
 * and Count - 1 rather than by fixed positions.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CurlyNotes.Models;
using CurlyNotes.Views;
using Xunit;

namespace CurlyNotes.Tests
{
    [Collection("Notes")]
    public class NoteApplicationTests
    {
        /// <summary>
        /// Reaches the protected constructor that Main calls.
        /// </summary>
        private class StartedApplication : NoteApplication
        {
        }

        [Fact]
        public void Start_LoadsTrayIconAndOpensSavedNotes()
        {
            // Saved before construction so that the start-up read finds it in the redirected notes
            // file.
            new NoteRepository().SaveNotes(new[] { new NoteModel { Text = "saved before start" } });

            new StartedApplication();

            var loaded = NoteService.NoteViewModels.Last();
            Assert.Equal("saved before start", loaded.NoteModel.Text);
            Assert.True(loaded.IsOpen);
        }

        [Fact]
        public void ManagerExit_DisposesTrayIcon()
        {
            var application = new StartedApplication();
            // The tray icon is held in a private field, which is reached by reflection.
            var trayIcon = (NotifyIcon)typeof(NoteApplication)
                .GetField("notifyIcon", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(application);
            var disposed = false;
            trayIcon.Disposed += (sender, e) => disposed = true;

            var exit = NoteTestHelper.Find<ToolStrip>(NoteManagementForm.Instance).Items["exitToolStripButton"];
            // The tick runs inside the message loop started below. Stopping the timer first makes
            // the Exit click happen only once, and that click ends Application.Run.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                exit.PerformClick();
            };
            timer.Start();

            // The message loop that Main runs, which the Exit button ends.
            Application.Run();

            Assert.True(disposed);
        }

        [Fact]
        public void ManageNotes_BothFormsListClosedNoteAndOpenItOnDoubleClick()
        {
            NoteService.CreateNewNote("listed in the manager");
            var note = NoteService.NoteViewModels.Last();
            var index = NoteService.NoteViewModels.Count - 1;

            // The same note is checked in both managers. It is closed at the start of each pass
            // because the previous double-click reopened it.
            foreach (Form manager in new Form[] { NoteManagementForm.Instance, NoteManagementFormNew.Instance })
            {
                note.OnClosing();
                manager.Show();
                // Raised directly, because the test expects the list to be filled when the manager
                // is activated.
                NoteTestHelper.Call(manager, "OnActivated", EventArgs.Empty);
                var list = NoteTestHelper.Find<ListBox>(manager);
                Assert.Equal("listed in the manager", list.Items[index]);

                list.SelectedIndex = index;
                NoteTestHelper.Mouse(list, "OnMouseDoubleClick", 5, 5);
                Assert.True(note.IsOpen);
                // Hidden rather than closed, so the shared Instance stays usable by later tests.
                manager.Hide();
            }
        }

        [Fact]
        public void BetterManager_DrawsSelectedRowBlackWhileListHasFocus()
        {
            NoteService.CreateNewNote("x");
            var index = NoteService.NoteViewModels.Count - 1;
            using (var bitmap = new Bitmap(100, 20))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // The item rectangle covers the whole 100 by 20 bitmap, so the pixel at (50, 10)
                // lies inside the drawn row.
                var e = new DrawItemEventArgs(graphics, SystemFonts.DefaultFont, new Rectangle(0, 0, 100, 20),
                    index, DrawItemState.Selected | DrawItemState.Focus);
                // The handler is private, and it is passed null as the sender.
                typeof(NoteManagementFormNew).GetMethod("noteListBox_DrawItem", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(NoteManagementFormNew.Instance, new object[] { null, e });

                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(50, 10).ToArgb());
            }
        }
    }
}
