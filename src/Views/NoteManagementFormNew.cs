/*
 * Shows every note's title in one tool window, paints each row itself in that note's colour scheme
 * and font, and passes toolbar clicks and double-clicks to NoteService. A row's position is used
 * as an index into NoteService.NoteViewModels by the click handlers and by the painting code. The
 * list is therefore rebuilt from that collection after every action and on each activation.
 * Instance hands out one shared form, and a user close only hides it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CurlyNotes.Services;

namespace CurlyNotes.Views
{
    public class NoteManagementFormNew : Form
    {
        /// <summary>
        /// Filled lazily by Instance and kept for the whole run, since a user close hides the form
        /// rather than disposing it.
        /// </summary>
        private static NoteManagementFormNew _instance;

        private IContainer components;
        private ToolStripContainer toolStripContainer1;
        private ListBox noteListBox;
        private ToolStrip mainToolStrip;
        private ToolStripButton newNoteToolStripButton;
        private ToolStripButton deleteToolStripButton;
        private ToolStripButton saveAllToolStripButton;
        private ToolStripButton exitToolStripButton;
        private ToolStripButton pasteNewNoteToolStripButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton aboutToolStripButton;
        private ToolStripSeparator toolStripSeparator3;

        public static NoteManagementFormNew Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NoteManagementFormNew();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Protected so that callers get the form only through Instance.
        /// </summary>
        protected NoteManagementFormNew()
        {
            InitializeComponent();
        }

        public void ShowAndBringToFront()
        {
            Show();
            BringToFront();

            // Toggling TopMost makes some window managers restore the window even if it is currently minimized
            //  and bring it in front of the owned note windows.
            TopMost = true;
            TopMost = false;
        }

        /// <summary>
        /// Runs on every activation so edits made in note windows appear. Clearing the items resets
        /// the selection to -1, which leaves Delete disabled after the toggle.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            RefreshNoteList();
            ToggleToolbarButtons();
            base.OnActivated(e);
        }

        /// <summary>
        /// Delete is enabled only while a row is selected, because its handler needs a valid index.
        /// </summary>
        private void ToggleToolbarButtons()
        {
            deleteToolStripButton.Enabled = noteListBox.SelectedIndex >= 0;
        }

        /// <summary>
        /// Rows are added in NoteViewModels order, so row i stands for NoteViewModels[i]. DrawItem,
        /// double-click and Delete all rely on this.
        /// </summary>
        private void RefreshNoteList()
        {
            var noteTitles = NoteService.NoteViewModels
               .Select(x => x.Title)
               .ToArray();

            noteListBox.Items.Clear();
            noteListBox.Items.AddRange(noteTitles);
        }

        /// <summary>
        /// Any close other than a user close is not cancelled; for example, Application.Exit from
        /// the Exit button closes the form.
        /// </summary>
        private void NoteManagementFormNew_FormClosing(object sender, FormClosingEventArgs e)
        {
            // See: https://stackoverflow.com/a/2117692/1422992
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void noteListBox_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (noteListBox.SelectedIndex < 0)
                return;

            // The null-conditional calls skip a null entry instead of throwing.
            var note = NoteService.NoteViewModels[noteListBox.SelectedIndex];
            note?.ShowNoteView();
            note?.View.BringToFront();
        }

        private void newNoteToolStripButton_Click(object sender, EventArgs e)
        {
            NoteService.CreateNewNote();
            RefreshNoteList();
        }

        private void deleteToolStripButton_Click(object sender, EventArgs e)
        {
            var index = noteListBox.SelectedIndex;
            if (index < 0)
                return;

            // Acts on the note at the selected row's position, which is valid only while the rows
            // still mirror NoteViewModels.
            NoteService.NoteViewModels[index].OnDelete();
            RefreshNoteList();
        }

        private void saveAllToolStripButton_Click(object sender, EventArgs e)
        {
            NoteService.SaveNotes();
            RefreshNoteList();
        }

        /// <summary>
        /// Notes are saved first. Application.Exit then closes the forms, and the closing handler
        /// above lets that reason through.
        /// </summary>
        private void exitToolStripButton_Click(object sender, EventArgs e)
        {
            NoteService.SaveNotes();
            Application.Exit();
        }

        private void noteListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ToggleToolbarButtons();
        }

        private void pasteNewNoteToolStripButton_Click(object sender, EventArgs e)
        {
            NoteService.PasteIntoNewNote();
            RefreshNoteList();
        }

        private void aboutToolStripButton_Click(object sender, EventArgs e)
        {
            // The dialog is modal and is disposed when ShowDialog returns.
            using (var aboutForm = new AboutForm())
            {
                aboutForm.ShowDialog();
            }
        }

        /// <summary>
        /// Called for each row because the list uses OwnerDrawFixed, so nothing appears unless this
        /// handler paints it: background, title and focus box all come from here.
        /// </summary>
        private void noteListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // See: https://docs.microsoft.com/en-us/dotnet/framework/winforms/controls/how-to-draw-an-item-in-the-listbox-control-by-handling-the-drawitem-event

            if (e.Index < 0)
                return;

            // The list can raise DrawItem with index -1 when it has no rows, and the guard above
            // returns early in that case. Otherwise the row index picks the note, whose
            // ColorScheme is the key into both colour tables.
            var theNote = NoteService.NoteViewModels[e.Index];
            // A selected row gets a black background, whatever other state flags such as focus
            // come with it; other rows get the note's scheme colour. Text colour comes from the
            // scheme in both cases.
            var noteBackColor = (e.State & DrawItemState.Selected) == DrawItemState.Selected ? Color.Black : ColorSchemeService.NoteColors[theNote.ColorScheme];
            var noteTextColor = ColorSchemeService.TextColors[theNote.ColorScheme];

            // Obtain the string used to represent the Note.
            var noteTitle = NoteService.NoteViewModels[e.Index].Title;

            // Draw the background for the note, overwriting with highlight color if the note is currently selected.
            using (var noteBackBrush = new SolidBrush(noteBackColor))
            {
                // The fill covers the whole row, which is 20 pixels high from ItemHeight, so old
                // contents are overwritten before the text is drawn.
                e.Graphics.FillRectangle(noteBackBrush, e.Bounds);
            }

            // Draw the string to represent the Note using the graphics of the ListBox.
            using (var noteTextFont = theNote.TextFont)
            using (var noteTextBrush = new SolidBrush(noteTextColor))
            {
                // The title starts at the row's top-left corner with no padding.
                e.Graphics.DrawString(noteTitle, noteTextFont, noteTextBrush,
                    new PointF(e.Bounds.Left, e.Bounds.Top));
            }

            // The focus box goes only on selected rows, the same rows that got the black
            // background above.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // Draw the focus rectangle around the ListBox item.
                e.DrawFocusRectangle();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting DrawMode to OwnerDrawFixed and attaching DrawItem here are what send all row
        /// painting to noteListBox_DrawItem. Layout stays suspended until the closing lines, so
        /// docking and sizes are applied in one pass.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(NoteManagementFormNew));
            toolStripContainer1 = new ToolStripContainer();
            noteListBox = new ListBox();
            mainToolStrip = new ToolStrip();
            newNoteToolStripButton = new ToolStripButton();
            pasteNewNoteToolStripButton = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            deleteToolStripButton = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            saveAllToolStripButton = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            aboutToolStripButton = new ToolStripButton();
            exitToolStripButton = new ToolStripButton();
            toolStripContainer1.ContentPanel.SuspendLayout();
            toolStripContainer1.TopToolStripPanel.SuspendLayout();
            toolStripContainer1.SuspendLayout();
            mainToolStrip.SuspendLayout();
            SuspendLayout();
            //
            // toolStripContainer1
            //
            toolStripContainer1.BottomToolStripPanelVisible = false;
            toolStripContainer1.ContentPanel.Controls.Add(noteListBox);
            toolStripContainer1.ContentPanel.Margin = new Padding(2, 2, 2, 2);
            toolStripContainer1.ContentPanel.Size = new Size(511, 396);
            toolStripContainer1.Dock = DockStyle.Fill;
            toolStripContainer1.LeftToolStripPanelVisible = false;
            toolStripContainer1.Location = new Point(0, 0);
            toolStripContainer1.Margin = new Padding(2, 2, 2, 2);
            toolStripContainer1.Name = "toolStripContainer1";
            toolStripContainer1.RightToolStripPanelVisible = false;
            toolStripContainer1.Size = new Size(511, 421);
            toolStripContainer1.TabIndex = 1;
            toolStripContainer1.Text = "toolStripContainer1";
            toolStripContainer1.TopToolStripPanel.Controls.Add(mainToolStrip);
            //
            // noteListBox
            //
            noteListBox.Dock = DockStyle.Fill;
            noteListBox.DrawMode = DrawMode.OwnerDrawFixed;
            noteListBox.FormattingEnabled = true;
            noteListBox.ItemHeight = 20;
            noteListBox.Location = new Point(0, 0);
            noteListBox.Margin = new Padding(2, 2, 2, 2);
            noteListBox.Name = "noteListBox";
            noteListBox.Size = new Size(511, 396);
            noteListBox.TabIndex = 1;
            noteListBox.DrawItem += noteListBox_DrawItem;
            noteListBox.SelectedIndexChanged += noteListBox_SelectedIndexChanged;
            noteListBox.MouseDoubleClick += noteListBox_MouseDoubleClick;
            //
            // mainToolStrip
            //
            mainToolStrip.Dock = DockStyle.None;
            mainToolStrip.GripStyle = ToolStripGripStyle.Hidden;
            mainToolStrip.ImageScalingSize = new Size(24, 24);
            mainToolStrip.Items.AddRange(new ToolStripItem[]
            {
                newNoteToolStripButton,
                pasteNewNoteToolStripButton,
                toolStripSeparator1,
                deleteToolStripButton,
                toolStripSeparator2,
                saveAllToolStripButton,
                toolStripSeparator3,
                aboutToolStripButton,
                exitToolStripButton
            });
            mainToolStrip.Location = new Point(3, 0);
            mainToolStrip.Name = "mainToolStrip";
            mainToolStrip.Size = new Size(316, 25);
            mainToolStrip.TabIndex = 0;
            //
            // newNoteToolStripButton
            //
            newNoteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            newNoteToolStripButton.Image = (Image)resources.GetObject("newNoteToolStripButton.Image");
            newNoteToolStripButton.ImageTransparentColor = Color.Magenta;
            newNoteToolStripButton.Name = "newNoteToolStripButton";
            newNoteToolStripButton.Size = new Size(35, 22);
            newNoteToolStripButton.Text = "New";
            newNoteToolStripButton.ToolTipText = "Create New Note";
            newNoteToolStripButton.Click += newNoteToolStripButton_Click;
            //
            // pasteNewNoteToolStripButton
            //
            pasteNewNoteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            pasteNewNoteToolStripButton.Image = (Image)resources.GetObject("pasteNewNoteToolStripButton.Image");
            pasteNewNoteToolStripButton.ImageTransparentColor = Color.Magenta;
            pasteNewNoteToolStripButton.Name = "pasteNewNoteToolStripButton";
            pasteNewNoteToolStripButton.Size = new Size(90, 22);
            pasteNewNoteToolStripButton.Text = "Paste Into New";
            pasteNewNoteToolStripButton.ToolTipText = "Paste into new note.";
            pasteNewNoteToolStripButton.Click += pasteNewNoteToolStripButton_Click;
            //
            // toolStripSeparator1
            //
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);
            //
            // deleteToolStripButton
            //
            deleteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            deleteToolStripButton.Image = (Image)resources.GetObject("deleteToolStripButton.Image");
            deleteToolStripButton.ImageTransparentColor = Color.Magenta;
            deleteToolStripButton.Name = "deleteToolStripButton";
            deleteToolStripButton.Size = new Size(44, 22);
            deleteToolStripButton.Text = "Delete";
            deleteToolStripButton.ToolTipText = "Delete Selected Note";
            deleteToolStripButton.Click += deleteToolStripButton_Click;
            //
            // toolStripSeparator2
            //
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 25);
            //
            // saveAllToolStripButton
            //
            saveAllToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            saveAllToolStripButton.Image = (Image)resources.GetObject("saveAllToolStripButton.Image");
            saveAllToolStripButton.ImageTransparentColor = Color.Magenta;
            saveAllToolStripButton.Name = "saveAllToolStripButton";
            saveAllToolStripButton.Size = new Size(52, 22);
            saveAllToolStripButton.Text = "Save All";
            saveAllToolStripButton.ToolTipText = "Save All Notes";
            saveAllToolStripButton.Click += saveAllToolStripButton_Click;
            //
            // toolStripSeparator3
            //
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(6, 25);
            //
            // aboutToolStripButton
            //
            aboutToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            aboutToolStripButton.Image = (Image)resources.GetObject("aboutToolStripButton.Image");
            aboutToolStripButton.ImageTransparentColor = Color.Magenta;
            aboutToolStripButton.Name = "aboutToolStripButton";
            aboutToolStripButton.Size = new Size(44, 22);
            aboutToolStripButton.Text = "About";
            aboutToolStripButton.ToolTipText = "About Curly Notes";
            aboutToolStripButton.Click += aboutToolStripButton_Click;
            //
            // exitToolStripButton
            //
            exitToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            exitToolStripButton.Image = (Image)resources.GetObject("exitToolStripButton.Image");
            exitToolStripButton.ImageTransparentColor = Color.Magenta;
            exitToolStripButton.Name = "exitToolStripButton";
            exitToolStripButton.Size = new Size(30, 22);
            exitToolStripButton.Text = "Exit";
            exitToolStripButton.ToolTipText = "Exit Application";
            exitToolStripButton.Click += exitToolStripButton_Click;
            //
            // NoteManagementFormNew
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(511, 421);
            Controls.Add(toolStripContainer1);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Margin = new Padding(2, 2, 2, 2);
            Name = "NoteManagementFormNew";
            Text = "Manage Notes";
            FormClosing += NoteManagementFormNew_FormClosing;
            toolStripContainer1.ContentPanel.ResumeLayout(false);
            toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            toolStripContainer1.TopToolStripPanel.PerformLayout();
            toolStripContainer1.ResumeLayout(false);
            toolStripContainer1.PerformLayout();
            mainToolStrip.ResumeLayout(false);
            mainToolStrip.PerformLayout();
            ResumeLayout(false);
        }
    }
}
