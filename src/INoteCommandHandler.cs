/*
 * Declares four parameterless callbacks that an implementing class receives for note events.
 */
namespace CurlyNotes
{
    public interface INoteCommandHandler
    {
        void OnShowStyleSettings();

        void OnModified();

        void OnClosing();

        void OnDelete();
    }
}
