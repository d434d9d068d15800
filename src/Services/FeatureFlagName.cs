/*
 * Names of the three feature flags. ConfigurationService seeds each one as disabled and matches
 * them ignoring case.
 */
using CurlyNotes.Models;

namespace CurlyNotes.Services
{
    public static class FeatureFlagName
    {
        public static readonly string USE_CHROMELESS_NOTES = "UseChromelessNotes";
        public static readonly string USE_NOTE_UTILS = "UseNoteUtils";
        public static readonly string USE_BETTER_NOTE_MANAGER = "UseBetterNoteManager";
    }
}
