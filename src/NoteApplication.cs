/*
 * Runs the notes program from the system tray. Main builds a NoteApplication, whose constructor
 * creates the tray icon and its context menu and then loads the stored notes into
 * NoteService.NoteViewModels. Application.Run with no main form keeps the message loop going until
 * Application.Exit. Menu clicks are forwarded to NoteService, the about dialog or a note manager
 * form. Exit saves notes and configuration and disposes the components before ending the loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using CurlyNotes.Services;
using CurlyNotes.ViewModels;
using CurlyNotes.Views;

namespace CurlyNotes
{
	/// <summary>
	/// Main class for our sticky notes application
	/// </summary>
	public class NoteApplication
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.NotifyIcon notifyIcon;
		private System.Windows.Forms.ContextMenu notifyContextMenu;
		private System.Windows.Forms.MenuItem newNoteMenuItem;
		private System.Windows.Forms.MenuItem exitMenuItem;
		private System.Windows.Forms.MenuItem separator1MenuItem;
		private System.Windows.Forms.MenuItem aboutMenuItem;
		private System.Windows.Forms.MenuItem clipboardMenuItem;
		private System.Windows.Forms.MenuItem manageNotesMenuItem;
		private System.Windows.Forms.MenuItem separator2MenuItem;
		
		/// <summary>
		/// Builds the tray first, then loads notes; constructing a NoteViewModel for a note saved
		/// as open shows its form at once.
		/// </summary>
		protected NoteApplication()
		{
			LoadApplication();
			LoadNotes();
		}
		
		private void LoadApplication()
		{
			components = new System.ComponentModel.Container();
			// Reads the tray icon from the same embedded resource set that the generated
			// Curly_Notes class uses.
			ResourceManager resources = new ResourceManager("CurlyNotes.CurlyNotes", Assembly.GetExecutingAssembly());
			notifyIcon = new NotifyIcon(components);
			// Adds the icon to the container itself, as Mono's NotifyIcon constructor does not, so
			// that disposing the components removes the tray icon there too.
			components.Add(notifyIcon);
			// Every Application.Exit, the managers' Exit buttons included, disposes the components
			// while the display is still open.
			Application.ApplicationExit += (sender, e) => components.Dispose();
			notifyContextMenu = new ContextMenu();
			newNoteMenuItem = new MenuItem();
			separator1MenuItem = new MenuItem();
			aboutMenuItem = new MenuItem();
			exitMenuItem = new MenuItem();
			clipboardMenuItem = new MenuItem();
			manageNotesMenuItem = new MenuItem();
			separator2MenuItem = new MenuItem();
			// 
			// notifyIcon
			// 
			notifyIcon.ContextMenu = notifyContextMenu;
			// The cast assumes the resource named notifyIcon is an Icon.
			notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon")));
			notifyIcon.Text = "Curly Notes";
			notifyIcon.Visible = true;
			notifyIcon.DoubleClick += notifyIcon_DoubleClick;
			// 
			// notifyContextMenu
			// 
			notifyContextMenu.MenuItems.AddRange(new MenuItem[] {
				newNoteMenuItem,
				clipboardMenuItem,
				separator1MenuItem,
				manageNotesMenuItem,
				separator2MenuItem,
				aboutMenuItem,
				exitMenuItem});
			// 
			// newNoteMenuItem
			// 
			newNoteMenuItem.DefaultItem = true;
			// Index values 0 to 6 follow the order passed to AddRange above.
			newNoteMenuItem.Index = 0;
			newNoteMenuItem.Text = "&New Note";
			newNoteMenuItem.Click += newNoteMenuItem_Click;
			// 
			// clipboardMenuItem
			// 
			clipboardMenuItem.Index = 1;
			clipboardMenuItem.Text = "&Paste Into New Note";
			clipboardMenuItem.Click += clipboardMenuItem_Click;
			// 
			// separator1MenuItem
			// 
			separator1MenuItem.Index = 2;
			// A Text of "-" makes a WinForms menu item draw as a separator line.
			separator1MenuItem.Text = "-";
			// 
			// manageNotesMenuItem
			// 
			manageNotesMenuItem.Index = 3;
			manageNotesMenuItem.Text = "Manage Notes";
			manageNotesMenuItem.Click += manageNotesMenuItem_Click;
			// 
			// separator2MenuItem
			// 
			separator2MenuItem.Index = 4;
			separator2MenuItem.Text = "-";
			// 
			// aboutMenuItem
			// 
			aboutMenuItem.Index = 5;
			aboutMenuItem.Text = "&About Curly Notes";
			aboutMenuItem.Click += aboutMenuItem_Click;
			// 
			// exitMenuItem
			// 
			exitMenuItem.Index = 6;
			exitMenuItem.Text = "E&xit";
			exitMenuItem.Click += exitMenuItem_Click;
		}
		
		/// <summary>
		/// ReadNotes returns null when the file is missing or fails to parse; then no note is added
		/// and the list stays empty.
		/// </summary>
		private void LoadNotes()
		{
			var noteRepository = new NoteRepository();
			var notes = noteRepository.ReadNotes();
			if (notes == null)
			{
				return;
			}
			
			foreach (var note in notes)
			{
				NoteService.NoteViewModels.Add(new NoteViewModel(note));
			}
		}
		
		/// <summary>
		/// Saves notes and configuration first, then disposes the container, which removes the tray
		/// icon.
		/// </summary>
		void UnloadApplication()
		{
			NoteService.SaveNotes();
			
			ConfigurationService.SaveConfiguration();
			
			if (components != null)
			{
				components.Dispose();
			}
		}
		
		[STAThread()]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// The instance is not kept in a variable; Application.Run without a form runs the
			// message loop, so closing note windows does not end the program.
			new NoteApplication();
			Application.Run();
		}

		void exitMenuItem_Click(object sender, EventArgs e)
		{
			UnloadApplication();
			// Saving happens before Application.Exit ends the message loop.
			Application.Exit();
		}
		
		void newNoteMenuItem_Click(object sender, EventArgs e)
		{
			NoteService.CreateNewNote();
		}
		
		/// <summary>
		/// Only notes whose model is open and that have a form are raised.
		/// </summary>
		void notifyIcon_DoubleClick(object sender, EventArgs e)
		{
			foreach (var note in NoteService.NoteViewModels)
			{
				if (note.IsOpen)
				{
					note.View.BringToFront();
					// Setting TopMost on and then off lifts the form above other programs' windows
					// without leaving it pinned on top.
					note.View.TopMost = true;
					note.View.TopMost = false;
				}
			}
		}
		
		private void CreateNoteFromClipboard()
		{
			NoteService.PasteIntoNewNote();
        }
		
		void aboutMenuItem_Click(object sender, System.EventArgs e)
		{
			// ShowDialog blocks until the dialog closes; a form shown modally is not disposed on
			// close, so the using block disposes it.
			using (var aboutForm = new AboutForm())
			{
				aboutForm.ShowDialog();
			}
		}
		
		void clipboardMenuItem_Click(object sender, EventArgs e)
		{
			CreateNoteFromClipboard();
		}
		
		void manageNotesMenuItem_Click(object sender, EventArgs e)
		{
			// The feature flag picks which note manager form's single instance is shown.
			if (ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_BETTER_NOTE_MANAGER))
			{
				NoteManagementFormNew.Instance.ShowAndBringToFront();
			}
			else
			{
				NoteManagementForm.Instance.ShowAndBringToFront();
			}
		}
		
		void notifyContextMenu_Popup(object sender, EventArgs e)
		{
			manageNotesMenuItem.MenuItems.Clear();
			manageNotesMenuItem.Visible = false;
			var noteViewModels = NoteService.NoteViewModels;
			if (noteViewModels != null)
			{
				var nViewModels = 0;
				foreach (var noteViewModel in noteViewModels)
				{
					if (noteViewModel != null)
					{
                        var title = noteViewModel.Title ?? $"Empty Note ({++nViewModels})";
						manageNotesMenuItem.MenuItems.Add(title, note_Click);
					}
				}
			}
			else
			{
				manageNotesMenuItem.MenuItems.Add("Empty");
				manageNotesMenuItem.MenuItems[0].Enabled = false;
			}
			manageNotesMenuItem.Visible = true;
		}
		
		void note_Click(object sender, EventArgs e)
		{
			var menuItem = (MenuItem)sender;
			NoteService.NoteViewModels[menuItem.Index]?.ShowNoteView();
		}
	}
}
