/*
 * Two note kinds; Text, listed first, is the default value.
 */
using System.Collections.Generic;

namespace CurlyNotes.Views
{
    public enum NoteType
    {
        Text,
        List
    }
}
