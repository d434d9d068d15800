/*
 * Round-trips notes through the file repository in the redirected ApplicationData folder. It also
 * checks what reading a damaged file does, and that deleting a note reaches the saved file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using CurlyNotes.Models;
using Xunit;

namespace CurlyNotes.Tests
{
    [Collection("Notes")]
    public class NoteRepositoryTests
    {
        [Fact]
        public void SaveThenRead_KeepsEveryNoteField()
        {
            var saved = new NoteModel
            {
                Text = "line one\nline two",
                Bounds = new Rectangle(40, 50, 200, 150),
                ColorScheme = 3,
                Opacity = 0.7,
                IsOpen = false
            };

            new NoteRepository().SaveNotes(new[] { saved });
            var read = new NoteRepository().ReadNotes().Single();

            Assert.Equal(saved.Text, read.Text);
            Assert.Equal(saved.Bounds, read.Bounds);
            Assert.Equal(3, read.ColorScheme);
            Assert.Equal(0.7, read.Opacity);
            Assert.False(read.IsOpen);
            // FontInfo was never set on the saved model, yet the model read back carries a Verdana
            // family.
            Assert.Equal("Verdana", read.FontInfo.Family);
        }

        [Fact]
        public void Read_UnreadableFile_ReturnsNullAndKeepsACopyThatSavingLeaves()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Curly Notes.xml");
            // This is truncated XML that cannot be parsed.
            File.WriteAllText(path, "<CurlyNotes><Note>");

            Assert.Null(new NoteRepository().ReadNotes());
            new NoteRepository().SaveNotes(new NoteModel[0]);
            // Saving over the damaged file must leave its old contents in a .bak copy beside it.
            Assert.Equal("<CurlyNotes><Note>", File.ReadAllText(path + ".bak"));
        }

        [Fact]
        public void DeleteNote_RemovesNoteFromListAndSavedFile()
        {
            NoteService.CreateNewNote("kept");
            NoteService.CreateNewNote("deleted");
            var deleted = NoteService.NoteViewModels.Last();

            // Count - 1 is the index of the note just added.
            NoteService.DeleteNote(NoteService.NoteViewModels.Count - 1);

            Assert.DoesNotContain(deleted, NoteService.NoteViewModels);
            Assert.Null(deleted.View);
            // A fresh repository re-reads the file, so the deletion must already have been saved.
            var texts = new NoteRepository().ReadNotes().Select(x => x.Text).ToList();
            Assert.Contains("kept", texts);
            Assert.DoesNotContain("deleted", texts);
        }
    }
}
