using System.Windows.Forms;

namespace CurlyNotes.Views.Controls
{
    /// <summary>
    /// Strip along the top of a note, drawn in the note's drag-bar colour. The parent note hands
    /// its mouse events to the note's own drag handlers, so pressing on it and dragging moves the
    /// note.
    /// </summary>
    public class DragBar : Control
    {
        public DragBar(NoteForm parentNote)
        {
        }
    }
}
