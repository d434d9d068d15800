using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CurlyNotes.Tests
{
    /// <summary>
    /// Points ApplicationData at a new temporary folder before any test touches the note or
    /// settings files, so no test reads or writes the user's own notes.
    /// </summary>
    public class ConfigFolderFixture
    {
        public ConfigFolderFixture()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
        }
    }

    [CollectionDefinition("Notes")]
    public class NotesCollection : ICollectionFixture<ConfigFolderFixture>
    {
    }

    public static class NoteTestHelper
    {
        /// <summary>
        /// The first control of type T among the children of parent, searched depth first.
        /// </summary>
        public static T Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                var found = child as T ?? Find<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Raises a control's mouse event, with the left button, at x and y in its coordinates.
        /// </summary>
        public static void Mouse(Control control, string onMethod, int x, int y)
        {
            Call(control, onMethod, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        /// <summary>
        /// Calls a control's protected On method, as Windows Forms does for an event.
        /// </summary>
        public static void Call(Control control, string onMethod, EventArgs e)
        {
            control.GetType().GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }
    }
}
