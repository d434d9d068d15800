using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CurlyNotes.Models;
using CurlyNotes.Services;
using CurlyNotes.Views;

namespace CurlyNotes.ViewModels
{
    // NoteViewModel is the client of note views. It is in charge of the state and functionality of the note view.
    // It registers itself as the command handler of the note view, and takes actions from it as appropriate. 
    // It sets the user interface properties of the note view based off its internal state, and conversely, it takes changes
    // in these properties from the note view to update its own internal state.
    // Changes to its internal state are written to the NoteModel. However, it knows how to associate the primitive data that is the note model with
    // higher order objects
	public class NoteViewModel : INoteStyleHandler, INoteCommandHandler
    {
        #region Properties

        public NoteForm View { get; set; }

        public NoteModel NoteModel { get; }

        /// <summary>
        /// The getter builds a new Font on every call, from the default note font when FontInfo
        /// is not set, as the view shows it. The setter needs an open View and updates both the
        /// model and the view.
        /// </summary>
        public Font TextFont
        {
            get
            {
                var fontInfo = NoteModel.FontInfo ?? new NoteModel().FontInfo;
                return new Font(fontInfo.Family, fontInfo.Size, fontInfo.Style);
            }
            set
            {
                NoteModel.FontInfo = new FontModel { Family = value.Name, Size = value.Size, Style = value.Style };
                View.TextFont = value;
            }
        }

        public double Opacity
        {
            get { return NoteModel.Opacity; }
            // View must be non-null. The value goes to the model and straight to the open form.
            set
            {
                NoteModel.Opacity = value;
                View.Opacity = value;
            }
        }

        /// <summary>
        /// Return the first line of the note, or 'empty' if the note is empty. **If the line is longer than 25 characters, return the first 25 + "..."
        /// This is the title of the note.
        /// </summary>
        public string Title
        {
            // Cuts at the first line break, then limits the result to 25 characters plus "...". A
            // 30-character line becomes 28 characters. NoteModel.Text must not be null here.
            get
            {
                string name = "- empty -";
                if (NoteModel.Text.Length > 0)
                {
                    name = NoteModel.Text;
                    for (var loop = 0; loop < name.Length; loop++)
                    {
                        if (name[loop] == '\n' || name[loop] == '\r')
                        {
                            name = name.Substring(0, loop);
                        }
                    }

                    if (name.Length > 25)
                    {
                        name = name.Substring(0, 25) + "...";
                    }
                }
                
                return name;
            }
        }

        public bool IsOpen
        {
            get
            {
                // The model's flag alone is not enough, because the form may not have been created
                // yet.
                return NoteModel.IsOpen && View != null;
            }
        }

        public int ColorScheme
        {
            get { return NoteModel.ColorScheme; }
            set
            {
                NoteModel.ColorScheme = value;
                View.ColorScheme = this.ColorSchemeFromModel();
            }
        }
        
        #endregion Properties
        
        #region Methods
        public NoteViewModel(NoteModel noteModel)
		{
            NoteModel = noteModel;
            // Notes saved as open are shown as soon as they are loaded.
            if (noteModel.IsOpen)
            {
                ShowNoteView();
            }
		}

        public void ShowNoteView()
        {
            if (View == null)
            {
                // Manual start position makes the form use the saved Bounds instead of letting
                // Windows place it.
                View = new NoteForm(NoteType.Text)
                {
                    CommandHandler = this,
                    StartPosition = FormStartPosition.Manual,
                    Bounds = NoteModel.Bounds,
                    Opacity = NoteModel.Opacity,
                    ColorScheme = this.ColorSchemeFromModel()
                };

                if (NoteModel.FontInfo != null)
                {
                    View.TextBox.Font = new Font(NoteModel.FontInfo.Family, NoteModel.FontInfo.Size, NoteModel.FontInfo.Style);

                    if (ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES) == true)
                    {
                        View.NoteLabel.Font =
                            new Font(NoteModel.FontInfo.Family, NoteModel.FontInfo.Size, NoteModel.FontInfo.Style);
                    }
                }

                if (NoteModel.Text != null)
                {
                    // Text is stored with "\n" breaks. Trimming '\r' accepts "\r\n" text, and
                    // OnModified joins with "\n", so saved text keeps one line-break form.
                    View.TextBox.Lines = (from x in NoteModel.Text.Split('\n')
                        select x.TrimEnd('\r')).ToArray();
                    
                    if (ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES) == true)
                    {
                        View.NoteLabel.Text = NoteModel.Text;
                    }
                }
                
                // Puts the caret at the start with nothing selected.
                View.TextBox.Select(0, 0);
            }

            // A note that already has a view is only shown again, not rebuilt.
            NoteModel.IsOpen = true;
            View.Show();
        }

        public void OnOpacityChanged(double opacity)
        {
            Opacity = opacity;
        }

        public void OnFontChanged(Font font)
        {
            TextFont = font;
        }

        public void OnShowStyleSettings()
        {
            // Modal dialog, disposed with its starting font when it closes. Style changes come back
            // through the INoteStyleHandler callbacks while it is open.
            using (var font = TextFont)
            using (var style = new StyleForm(font, NoteModel.ColorScheme, Opacity)
            {
                StyleHandler = this
            })
            {
                style.ShowDialog();
            }
        }
        
        // Set the internal state of the note model from the UI state of the note view
        public void OnModified()
        {
            if (View != null)
            {
                // Copies only bounds and text from the view. Font, colour and opacity are written
                // by their own setters.
                NoteModel.Bounds = View.Bounds;
                NoteModel.Text = string.Join("\n", View.TextBox.Lines);
            }
        }
        
        // Drops the view. Keeps the model.
        public void OnClosing()
        {
            // Drops the form reference, so the next ShowNoteView builds a fresh form.
            View?.Close();
            View = null;
            NoteModel.IsOpen = false;
        }

        private ColorSchemeModel ColorSchemeFromModel()
        {
            // The colour scheme number must be a valid index into both NoteColors and TextColors.
            var noteColor = ColorSchemeService.NoteColors[NoteModel.ColorScheme];
            var textColor = ColorSchemeService.TextColors[NoteModel.ColorScheme];

            return new ColorSchemeModel(noteColor, textColor);
        }

        public void OnColorSchemeChanged(int nColorScheme)
        {
            NoteModel.ColorScheme = nColorScheme;
            // Needs an open View, like the ColorScheme setter.
            View.ColorScheme = ColorSchemeFromModel();
        }

        public void OnDelete()
        {
            var result = MessageBox.Show("Delete note \"" + Title + "\"?",
                "Delete Note?", MessageBoxButtons.OKCancel);
            // Only OK deletes. Deleting also closes the view and saves the file.
            if (result == DialogResult.OK)
            {
                NoteService.DeleteNote(this);
            }
        }
        #endregion Methods
    }
}
