using System;
using System.Linq;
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
            new NoteRepository().SaveNotes(new[] { new NoteModel { Text = "saved before start" } });

            new StartedApplication();

            var loaded = NoteService.NoteViewModels.Last();
            Assert.Equal("saved before start", loaded.NoteModel.Text);
            Assert.True(loaded.IsOpen);
        }

        [Fact]
        public void ManageNotes_BothFormsListClosedNoteAndOpenItOnDoubleClick()
        {
            NoteService.CreateNewNote("listed in the manager");
            var note = NoteService.NoteViewModels.Last();
            var index = NoteService.NoteViewModels.Count - 1;

            foreach (Form manager in new Form[] { NoteManagementForm.Instance, NoteManagementFormNew.Instance })
            {
                note.OnClosing();
                manager.Show();
                NoteTestHelper.Call(manager, "OnActivated", EventArgs.Empty);
                var list = NoteTestHelper.Find<ListBox>(manager);
                Assert.Equal("listed in the manager", list.Items[index]);

                list.SelectedIndex = index;
                NoteTestHelper.Mouse(list, "OnMouseDoubleClick", 5, 5);
                Assert.True(note.IsOpen);
                manager.Hide();
            }
        }
    }
}
