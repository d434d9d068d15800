/*
 * Lists every note's title in one tool window and passes toolbar clicks and double-clicks to
 * NoteService, rebuilding the list after each action. Row positions are used as indexes into
 * NoteService.NoteViewModels, so the list must be rebuilt from that collection whenever it may
 * have changed. Instance shares a single form, and a user close only hides it, so the same window
 * is reused for the whole run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CurlyNotes.Services;

namespace CurlyNotes.Views
{
    public class NoteManagementForm : Form
    {
        /// <summary>
        /// Created on the first read of Instance and never cleared, because a user close hides the
        /// form rather than disposing it.
        /// </summary>
        private static NoteManagementForm _instance;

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

        public static NoteManagementForm Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NoteManagementForm();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Protected so that other code gets the form through Instance instead of building a second
        /// copy.
        /// </summary>
        protected NoteManagementForm()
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
        /// Reloads the titles every time the window gains focus, so changes made in note windows
        /// show up. Clearing the items resets the selection to -1, so the toggle that follows
        /// disables Delete until a row is picked again.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            RefreshNoteList();
            ToggleToolbarButtons();
            base.OnActivated(e);
        }

        private void ToggleToolbarButtons()
        {
            deleteToolStripButton.Enabled = noteListBox.SelectedIndex >= 0;
        }

        /// <summary>
        /// Items are added in NoteViewModels order, so row i names NoteViewModels[i], and the click
        /// handlers depend on that match.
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
        /// Only a user close becomes a hide. Other reasons, such as Application.Exit from the Exit
        /// button, let the form close normally.
        /// </summary>
        private void NoteManagementForm_FormClosing(object sender, FormClosingEventArgs e)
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

            // The null-conditional calls below skip a null entry instead of throwing.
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

            // Uses the selected row's position directly, which is only correct while the rows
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
        /// Saving comes first. Application.Exit then closes the forms, and the closing handler lets
        /// that reason through.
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
            // The using block disposes the modal dialog once ShowDialog returns.
            using (var aboutForm = new AboutForm())
            {
                aboutForm.ShowDialog();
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
        /// Layout is suspended on each container before its children are configured and resumed at
        /// the end, so sizes and docking are applied once rather than after every property.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(NoteManagementForm));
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
            toolStripContainer1.ContentPanel.Size = new Size(766, 614);
            toolStripContainer1.Dock = DockStyle.Fill;
            toolStripContainer1.LeftToolStripPanelVisible = false;
            toolStripContainer1.Location = new Point(0, 0);
            toolStripContainer1.Name = "toolStripContainer1";
            toolStripContainer1.RightToolStripPanelVisible = false;
            toolStripContainer1.Size = new Size(766, 648);
            toolStripContainer1.TabIndex = 1;
            toolStripContainer1.Text = "toolStripContainer1";
            toolStripContainer1.TopToolStripPanel.Controls.Add(mainToolStrip);
            //
            // noteListBox
            //
            noteListBox.Dock = DockStyle.Fill;
            noteListBox.FormattingEnabled = true;
            noteListBox.ItemHeight = 20;
            noteListBox.Location = new Point(0, 0);
            noteListBox.Name = "noteListBox";
            noteListBox.Size = new Size(766, 614);
            noteListBox.TabIndex = 1;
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
            mainToolStrip.Location = new Point(4, 0);
            mainToolStrip.Name = "mainToolStrip";
            mainToolStrip.Size = new Size(460, 34);
            mainToolStrip.TabIndex = 0;
            //
            // newNoteToolStripButton
            //
            newNoteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            newNoteToolStripButton.Image = (Image)resources.GetObject("newNoteToolStripButton.Image");
            newNoteToolStripButton.ImageTransparentColor = Color.Magenta;
            newNoteToolStripButton.Name = "newNoteToolStripButton";
            newNoteToolStripButton.Size = new Size(51, 29);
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
            pasteNewNoteToolStripButton.Size = new Size(134, 29);
            pasteNewNoteToolStripButton.Text = "Paste Into New";
            pasteNewNoteToolStripButton.ToolTipText = "Paste into new note.";
            pasteNewNoteToolStripButton.Click += pasteNewNoteToolStripButton_Click;
            //
            // toolStripSeparator1
            //
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 34);
            //
            // deleteToolStripButton
            //
            deleteToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            deleteToolStripButton.Image = (Image)resources.GetObject("deleteToolStripButton.Image");
            deleteToolStripButton.ImageTransparentColor = Color.Magenta;
            deleteToolStripButton.Name = "deleteToolStripButton";
            deleteToolStripButton.Size = new Size(66, 29);
            deleteToolStripButton.Text = "Delete";
            deleteToolStripButton.ToolTipText = "Delete Selected Note";
            deleteToolStripButton.Click += deleteToolStripButton_Click;
            //
            // toolStripSeparator2
            //
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 34);
            //
            // saveAllToolStripButton
            //
            saveAllToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            saveAllToolStripButton.Image = (Image)resources.GetObject("saveAllToolStripButton.Image");
            saveAllToolStripButton.ImageTransparentColor = Color.Magenta;
            saveAllToolStripButton.Name = "saveAllToolStripButton";
            saveAllToolStripButton.Size = new Size(78, 29);
            saveAllToolStripButton.Text = "Save All";
            saveAllToolStripButton.ToolTipText = "Save All Notes";
            saveAllToolStripButton.Click += saveAllToolStripButton_Click;
            //
            // toolStripSeparator3
            //
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(6, 34);
            //
            // aboutToolStripButton
            //
            aboutToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            aboutToolStripButton.Image = (Image)resources.GetObject("aboutToolStripButton.Image");
            aboutToolStripButton.ImageTransparentColor = Color.Magenta;
            aboutToolStripButton.Name = "aboutToolStripButton";
            aboutToolStripButton.Size = new Size(66, 29);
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
            exitToolStripButton.Size = new Size(43, 29);
            exitToolStripButton.Text = "Exit";
            exitToolStripButton.ToolTipText = "Exit Application";
            exitToolStripButton.Click += exitToolStripButton_Click;
            //
            // NoteManagementForm
            //
            AutoScaleDimensions = new SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(766, 648);
            Controls.Add(toolStripContainer1);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "NoteManagementForm";
            Text = "Manage Notes";
            FormClosing += NoteManagementForm_FormClosing;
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
