using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CurlyNotes.Models;
using CurlyNotes.ViewModels;

namespace CurlyNotes
{
    public class NoteService
    {
        /// <summary>
        /// The one in-memory list of notes. List positions are the indexes used by DeleteNote(int).
        /// </summary>
        public static List<NoteViewModel> NoteViewModels { get; } = new List<NoteViewModel>();

        public static void CreateNewNote(string text = null)
        {
            // Null or empty text gives a note with default content.
            NoteModel noteModel = !string.IsNullOrEmpty(text) ? new NoteModel() { Text = text } : new NoteModel();
            NoteViewModels.Add(new NoteViewModel(noteModel));
        }

        public static void PasteIntoNewNote()
        {
            IDataObject clipboardBuffer = Clipboard.GetDataObject();

            // Only text is taken from the clipboard. An empty clipboard, for which GetDataObject
            // gives null, or any other clipboard content creates no note.
            if (clipboardBuffer != null && clipboardBuffer.GetDataPresent(DataFormats.Text))
            {
                CreateNewNote((string)clipboardBuffer.GetData(DataFormats.Text));
            }
        }

        /// <summary>
        /// Deletes a note by index from active notes view model collection
        /// </summary>
        /// <param name="idxNote">Index of note to be deleted</param>
        public static void DeleteNote(int idxNote)
        {
            // Negative indexes are ignored. An index past the end throws
            // ArgumentOutOfRangeException from the list.
            if (idxNote < 0)
            {
                return;
            }

            DeleteNote(NoteViewModels[idxNote]);
        }

        /// <summary>
        /// Delete note view model. Delete the note view model, close the associated note view if it exists
        /// </summary>
        /// <param name="noteViewModel">The note view model to delete</param>
        public static void DeleteNote(NoteViewModel noteViewModel)
        {
            // Closes the view and clears IsOpen before removing the note, then saves right away so
            // the file no longer contains it.
            noteViewModel.OnClosing();
            NoteViewModels.Remove(noteViewModel);
            SaveNotes();
        }

        /// <summary>
        /// Store the note view models into the notes repository. Handle client cleanup elsewhere
        /// </summary>
        public static void SaveNotes()
        {
            // Select is lazy, so the repository reads the current list each time it enumerates.
            var noteModels = NoteViewModels.Select(x => x.NoteModel);
            var noteRepository = new NoteRepository();
            noteRepository.SaveNotes(noteModels);
        }
    }
}
