/*
 * A borderless window, kept off the taskbar, that shows one note and passes user actions to an
 * INoteCommandHandler. A feature flag picks one of two layouts. In classic mode, Load builds menu,
 * close, drag and resize controls, and they are shown only while the window is active. In
 * chromeless mode, a label displays the text, a double-click swaps in the text box for editing,
 * Escape swaps back, and the note is dragged by the form or the label. Colors come from
 * ColorScheme and are reapplied through Scheme at the end of Load. Size, location and text changes
 * all report OnModified.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CurlyNotes.Views.Controls;
using CurlyNotes.Services;
using CurlyNotes.Helpers;
using CurlyNotes.Models;

namespace CurlyNotes.Views
{
	public class NoteForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private CloseBox _closeBox;

		private MenuBox _menuBox;

		private DragBar _dragBar;

		private ResizeBox _resizeBox;

		private System.Int32 _colorScheme;

		private NoteType _noteType;

		private ColorSchemeModel _colorSchemeModel;

		/// <summary>
		/// These private events hold the form's own mouse and double-click handlers, so the label
		/// handlers can invoke the same delegates. They are assigned only for Text notes in
		/// chromeless mode.
		/// </summary>
		private event EventHandler NoteFormDoubleClickHandler;

		private event MouseEventHandler NoteFormMouseUpHandler;

		private event MouseEventHandler NoteFormMouseDownHandler;

		private event MouseEventHandler NoteFormMouseMoveHandler;

		/// <summary>
		/// The getter and the setter both go through the text box, which only Text notes create. In
		/// chromeless mode the label gets the same font, so both views of the text match.
		/// </summary>
		public Font TextFont
		{
			get { return noteTextBox.Font; }
			set
			{
				noteTextBox.Font = value;
				if (ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES))
				{
					this._noteLabel.Font = value;
				}
			}
		}

		/// <summary>
		/// One string per line of the text box, split at its line breaks.
		/// </summary>
		public string[] NoteText
		{
			get { return noteTextBox.Lines; }
		}

		public TextBox TextBox
		{
			get { return noteTextBox; }
		}
		public Label NoteLabel
		{
			get { return this._noteLabel; }
		}

		public ColorSchemeModel ColorScheme
		{
			get { return this._colorSchemeModel; }
			// A null scheme is stored but changes no colors. Each control is null-checked because
			// classic chrome exists only after Load and the label only in chromeless mode. The
			// drag bar, close box and menu box share the DragBar color, while the resize box uses
			// the base color.
			set
			{
				this._colorSchemeModel = value;
				if (value != null)
				{
					this.BackColor = this._colorSchemeModel.BaseColor;

					if (this.noteTextBox != null)
					{
						this.noteTextBox.ForeColor = this._colorSchemeModel.TextColor;
						this.noteTextBox.BackColor = this._colorSchemeModel.BaseColor;
					}
					if (ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES) && this._noteLabel != null)
					{
						this._noteLabel.ForeColor = this._colorSchemeModel.TextColor;
					}
					if (this._dragBar != null)
					{
						this._dragBar.BackColor = this._colorSchemeModel.DragBar;
					}
					if (this._closeBox != null)
					{
						this._closeBox.BackColor = this._colorSchemeModel.DragBar;
					}
					if (this._menuBox != null)
					{
						this._menuBox.BackColor = this._colorSchemeModel.DragBar;
					}
					if (this._resizeBox != null)
					{
						this._resizeBox.BackColor = this._colorSchemeModel.BaseColor;
					}
				}
			}
		}
		/// <summary>
		/// Optional. Every call goes through ?., so with no handler, modifications, closing,
		/// deleting and style requests are silently dropped.
		/// </summary>
		public INoteCommandHandler CommandHandler { get; set; }
		private ContextMenu NoteMenu;
		private ContextMenuStrip contextMenuStrip;
		private TextBox noteTextBox;
		/// <summary>
		/// Set by mouse down, cleared by mouse up, and read on every mouse move to decide whether
		/// to drag.
		/// </summary>
		private bool _isNoteMoving;
		private Point _noteClickOffset;
		private Label _noteLabel;

		/// <summary>
		/// InitializeComponent must run first, because the chromeless branch attaches
		/// contextMenuStrip, which it creates. The size is scaled here, so Load divides it back out
		/// to lay out in unscaled units. Note types other than Text get no text box or label.
		/// </summary>
		public NoteForm(NoteType type)
		{
			InitializeComponent(); 
			this._noteType = type;
			this._colorScheme = 0;

			this.Width = ScalingHelper.ScaleInt(this.Width);
			this.Height = ScalingHelper.ScaleInt(this.Height);
			
			if (this._noteType == NoteType.Text)
			{
				noteTextBox = new System.Windows.Forms.TextBox
				{
					Multiline = true,
					Anchor =
						System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
						System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right,
					BorderStyle = System.Windows.Forms.BorderStyle.None,
					Font = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular),
					ScrollBars = System.Windows.Forms.ScrollBars.None
				};
				noteTextBox.TextChanged +=
					new System.EventHandler(this.noteTextBox_TextChanged);

				if (ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES))
				{
					// In chromeless mode right-click opens the menu on the form itself; in classic
					// mode the menu is opened from the menu box through OnMenuButtonClick.
					this.ContextMenuStrip = this.contextMenuStrip;
					this.NoteFormMouseDownHandler = new MouseEventHandler(this.noteForm_MouseDown);
					this.MouseDown += this.NoteFormMouseDownHandler;
					this.NoteFormMouseUpHandler = new MouseEventHandler(this.noteForm_MouseUp);
					this.MouseUp += this.NoteFormMouseUpHandler;
					this.NoteFormMouseMoveHandler = new MouseEventHandler(this.noteForm_MouseMove);
					this.MouseMove += this.NoteFormMouseMoveHandler;
					this.NoteFormDoubleClickHandler = new EventHandler(this.noteForm_DoubleClick);
					this.DoubleClick += this.NoteFormDoubleClickHandler;
					this.noteTextBox.KeyPress += new KeyPressEventHandler(this.noteTextBox_KeyPress);
					this.noteTextBox.ScrollBars = ScrollBars.Vertical;
					this.noteTextBox.Hide();
					this._noteLabel = new System.Windows.Forms.Label
					{
						Anchor =
									System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
									System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right,
						Font = new System.Drawing.Font("Verdana", 10, System.Drawing.FontStyle.Regular)
					};
					this._noteLabel.DoubleClick += this.noteLabel_DoubleClick;
					this._noteLabel.MouseUp += this.noteLabel_MouseUp;
					this._noteLabel.MouseDown += this.noteLabel_MouseDown;
					this._noteLabel.MouseMove += this.noteLabel_MouseMove;
					this.Controls.Add(this._noteLabel);
					// At this point the text box is still empty, so the label starts blank and is
					// the visible view.
					this.ActivateTextBox(false);
				}
				// The label was added first, and both controls get identical bounds in Load, so
				// showing one and hiding the other swaps views in place.
				this.Controls.Add(noteTextBox);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components owns the context menu strip, so disposing it releases the menu as
				// well.
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}
		public void OnMenuButtonClick()
		{
			// With the utilities flag on, the full context menu opens at the menu box's top-left
			// corner. Otherwise the click goes straight to style settings. The menu box exists
			// only in classic mode after Load.
			if (ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_NOTE_UTILS))
			{
				this.contextMenuStrip.Show(this._menuBox, new System.Drawing.Point(0, 0));
			}
			else
			{
				this.CommandHandler?.OnShowStyleSettings();
			}
		}
		public void CloseNote()
		{
			this.CommandHandler?.OnClosing();
		}

		#region Custom Code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			System.Windows.Forms.ToolStripMenuItem copyNoteTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem uppercaseNoteTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem lowercaseNoteTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			System.Windows.Forms.ToolStripMenuItem manageNotesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem duplicateNoteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem deleteNoteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripSeparator toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			System.Windows.Forms.ToolStripMenuItem styleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem closeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			System.Windows.Forms.ToolStripMenuItem saveAllNotesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip.SuspendLayout();
			this.SuspendLayout();

			//
			// contextMenuStrip
			//
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			copyNoteTextMenuItem,
			uppercaseNoteTextMenuItem,
			lowercaseNoteTextMenuItem,
			toolStripSeparator1,
			manageNotesMenuItem,
			duplicateNoteMenuItem,
			deleteNoteMenuItem,
			saveAllNotesMenuItem,
			toolStripSeparator2,
			styleMenuItem,
			closeMenuItem});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(183, 236);
			//
			// copyNoteTextMenuItem
			//
			copyNoteTextMenuItem.Name = "copyNoteTextMenuItem";
			copyNoteTextMenuItem.Size = new System.Drawing.Size(182, 22);
			copyNoteTextMenuItem.Text = "Copy Note Text";
			copyNoteTextMenuItem.Click +=
				new System.EventHandler(this.copyNoteTextMenuItem_Click);
			//
			// uppercaseNoteTextMenuItem
			//
			uppercaseNoteTextMenuItem.Name = "uppercaseNoteTextMenuItem";
			uppercaseNoteTextMenuItem.Size = new System.Drawing.Size(182, 22);
			uppercaseNoteTextMenuItem.Text = "Uppercase Note Text";
			uppercaseNoteTextMenuItem.Click +=
				new System.EventHandler(this.uppercaseNoteTextMenuItem_Click);
			//
			// lowercaseNoteTextMenuItem
			//
			lowercaseNoteTextMenuItem.Name = "lowercaseNoteTextMenuItem";
			lowercaseNoteTextMenuItem.Size = new System.Drawing.Size(182, 22);
			lowercaseNoteTextMenuItem.Text = "Lowercase Note Text";
			lowercaseNoteTextMenuItem.Click +=
				new System.EventHandler(this.lowercaseNoteTextMenuItem_Click);
			//
			// toolStripSeparator1
			//
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new System.Drawing.Size(179, 6);
			//
			// manageNotesMenuItem
			//
			manageNotesMenuItem.Name = "manageNotesMenuItem";
			manageNotesMenuItem.Size = new System.Drawing.Size(182, 22);
			manageNotesMenuItem.Text = "Manage Notes";
			manageNotesMenuItem.Click +=
				new System.EventHandler(this.manageNotesMenuItem_Click);
			//
			// duplicateNoteMenuItem
			//
			duplicateNoteMenuItem.Name = "duplicateNoteMenuItem";
			duplicateNoteMenuItem.Size = new System.Drawing.Size(182, 22);
			duplicateNoteMenuItem.Text = "Duplicate Note";
			duplicateNoteMenuItem.Click +=
				new System.EventHandler(this.duplicateNoteMenuItem_Click);
			//
			// deleteNoteMenuItem
			//
			deleteNoteMenuItem.Name = "deleteNoteMenuItem";
			deleteNoteMenuItem.Size = new System.Drawing.Size(182, 22);
			deleteNoteMenuItem.Text = "Delete Note...";
			deleteNoteMenuItem.Click +=
				new System.EventHandler(this.deleteNoteMenuItem_Click);
			//
			// toolStripSeparator2
			//
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
			//
			// styleMenuItem
			//
			styleMenuItem.Name = "styleMenuItem";
			styleMenuItem.Size = new System.Drawing.Size(182, 22);
			styleMenuItem.Text = "Style...";
			styleMenuItem.Click +=
				new System.EventHandler(this.styleMenuItem_Click);
			//
			// closeMenuItem
			//
			closeMenuItem.Name = "closeMenuItem";
			closeMenuItem.Size = new System.Drawing.Size(182, 22);
			closeMenuItem.Text = "Close";
			closeMenuItem.Click +=
				new System.EventHandler(this.closeMenuItem_Click);
			//
			// saveAllNotesMenuItem
			//
			saveAllNotesMenuItem.Name = "saveAllNotesMenuItem";
			saveAllNotesMenuItem.Size = new System.Drawing.Size(182, 22);
			saveAllNotesMenuItem.Text = "Save All Notes";
			saveAllNotesMenuItem.Click +=
				new System.EventHandler(this.saveAllNotesMenuItem_Click);
			//
			// NoteForm
			//
			this.ClientSize = new System.Drawing.Size(288, 272);
			this.ControlBox = false;
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "NoteForm";
			this.ShowInTaskbar = false;
			this.Text = "NoteForm";
			this.Activated += new System.EventHandler(this.NoteForm_Activated);
			this.Deactivate += new System.EventHandler(this.NoteForm_Deactivate);
			this.Load += new System.EventHandler(this.NoteForm_Load);
			this.LocationChanged += new System.EventHandler(this.NoteForm_LocationChanged);
			this.SizeChanged += new System.EventHandler(this.NoteForm_SizeChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.NoteForm_Paint);
			this.contextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Draws a one-pixel bevel: light lines along the top and left, one pixel in, dark lines
		/// along the right and bottom, and darkDark lines on the outermost right and bottom edges.
		/// The pens are created per paint and disposed at the end.
		/// </summary>
		private void NoteForm_Paint(object sender, PaintEventArgs e)
		{
		  ColorSchemeModel scheme = ColorScheme;
		  Graphics        g      = e.Graphics;
		  Pen             light    = new Pen(scheme.Light, 1);
		  Pen             dark     = new Pen(scheme.Dark, 1);
		  Pen             darkDark = new Pen(scheme.DarkDark, 1);
	
	
		  /* draw border around text area */
		  g.DrawLine(light, 
			 1, 1,
			 this.Width-2, 1);
		  g.DrawLine(light, 
			 1, 1,
			 1, this.Height-2);
		  g.DrawLine(dark,    
			 this.Width-2, 1,
			 this.Width-2, this.Height-1);
		  g.DrawLine(dark, 
			 1, this.Height-2,
			 this.Width-1, this.Height-2);
		  g.DrawLine(darkDark,
			 this.Width-1, 0,
			 this.Width-1, this.Height);
		  g.DrawLine(darkDark,
			 0, this.Height-1, 
			 this.Width, this.Height-1);
		  light.Dispose();
		  dark.Dispose();
		  darkDark.Dispose();
		}

		private void NoteForm_Load(System.Object sender, System.EventArgs e)
		{
			// Positions are computed in unscaled units and then scaled, so chrome lands in the
			// same relative places at any scale. At a scale of 1 with width 288, the close box
			// sits at x 269, the drag bar spans 282, and the resize box starts at x 272.
			var unscaledWidth = ScalingHelper.InverseScaleInt(this.Width);
			var unscaledHeight = ScalingHelper.InverseScaleInt(this.Height);
			
			if (!ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES))
			{
				this._menuBox = new MenuBox(this)
				{
					Bounds = ScalingHelper.ScaleRectangle(new Rectangle(4, 4, 17, 15))
				};
				this.Controls.Add(this._menuBox);

				this._closeBox = new CloseBox(this)
				{
					Bounds = ScalingHelper.ScaleRectangle(new Rectangle(unscaledWidth - 19, 4, 15, 15)),
				};
				this.Controls.Add(this._closeBox);

				this._dragBar = new DragBar(this)
				{
					Bounds = ScalingHelper.ScaleRectangle(new Rectangle(3, 3, unscaledWidth - 6, 17))
				};
				this._dragBar.MouseDown += this.noteForm_MouseDown;
				this._dragBar.MouseMove += this.noteForm_MouseMove;
				this._dragBar.MouseUp += this.noteForm_MouseUp;
				this.Controls.Add(this._dragBar);

				this._resizeBox = new ResizeBox(this)
				{
					Bounds = ScalingHelper.ScaleRectangle(new Rectangle(unscaledWidth - 16, unscaledHeight - 16, 14, 14)),
					Cursor = System.Windows.Forms.Cursors.SizeNWSE
				};
				this.Controls.Add(this._resizeBox);

				// Set anchor for controls
				this._menuBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
				this._closeBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				this._dragBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				this._resizeBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			}

			Rectangle textRectangle = new Rectangle(0, 0, this.Width, this.Height);

			if (this._noteType == NoteType.Text)
			{
				if (ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES))
				{
					// Inflating by -5 trims 5 from each side: 288x272 becomes (5,5,278,262).
					// Trimming 2 more from width and height gives 276x260, shared by text box and
					// label.
					textRectangle.Inflate(ScalingHelper.ScaleInt(-5), ScalingHelper.ScaleInt(-5));
					textRectangle.Height -= ScalingHelper.ScaleInt(2);
					textRectangle.Width -= ScalingHelper.ScaleInt(2);
					this.noteTextBox.Bounds = textRectangle;
					this._noteLabel.Bounds = textRectangle;
				}
				else
				{
					textRectangle.Inflate(ScalingHelper.ScaleInt(-5), ScalingHelper.ScaleInt(-5));
					// Classic mode drops the text area 15 below the drag bar. From (5,5,278,262)
					// it becomes (5,20,276,245), so the text ends at y 265, above the resize box.
					textRectangle.Offset(ScalingHelper.ScaleInt(0), ScalingHelper.ScaleInt(15));
					textRectangle.Height -= ScalingHelper.ScaleInt(17);
					textRectangle.Width -= ScalingHelper.ScaleInt(2);

					this.noteTextBox.Bounds = textRectangle;
				}
			}
		
			// Runs last so the chrome controls created above receive the scheme colors.
			Scheme = _colorScheme;
		}

		/// <summary>
		/// The setter reads ColorScheme, so that must be assigned before Load runs. It also touches
		/// the chrome controls, which exist only after Load in classic mode, and the text box, which
		/// only Text notes have.
		/// </summary>
		public System.Int32 Scheme 
		{
			get
			{
				return this._colorScheme;
			}
			set
			{
				// The number is only stored; the colors applied come from ColorScheme.
				this._colorScheme = value;

				ColorSchemeModel c = this.ColorScheme;

				this.BackColor = c.BaseColor;

				if (this.noteTextBox != null)
				{
					this.noteTextBox.ForeColor = c.TextColor;
					this.noteTextBox.BackColor = c.BaseColor;
				}

				if (!ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES))
				{

					this._dragBar.BackColor = c.DragBar;
					this._closeBox.BackColor = c.DragBar;
					this._menuBox.BackColor = c.DragBar;
					this._resizeBox.BackColor = c.BaseColor;
				}

			}
		}

		private void HideControls()
		{
			// Runs on Deactivate. In classic mode an inactive note shows only its text, with no
			// chrome and no scroll bar. In chromeless mode nothing changes.
			if (!ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES))
			{
				this._menuBox.Hide();
				this._closeBox.Hide();
				this._dragBar.Hide();
				this._resizeBox.Hide();
				if (this.noteTextBox != null)
				{
					this.noteTextBox.ScrollBars = ScrollBars.None;
				}
			}
		}

		private void ShowControls()
		{
			if (!ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_CHROMELESS_NOTES))
			{
				this._menuBox.Show();
				this._closeBox.Show();
				this._dragBar.Show();
				this._resizeBox.Show();
				if (this.noteTextBox != null)
				{
					this.noteTextBox.ScrollBars = ScrollBars.Vertical;
				}
			}
		}

		/// <summary>
		/// Chromeless mode swaps between two views of the same text. The label shows it when idle
		/// and the text box is used for editing. Both are created only for Text notes in
		/// chromeless mode.
		/// </summary>
		private void ActivateTextBox(bool isActive = true)
		{
			if (isActive)
			{
				this._noteLabel.Hide();
				this.noteTextBox.Show();
			}
			else
			{
				this.noteTextBox.Hide();
				// The label is refreshed only when editing ends, so text typed into the box is not
				// mirrored while the box is shown.
				this._noteLabel.Text = this.noteTextBox.Text;
				this._noteLabel.Show();
			}

		}

		private void NoteForm_Activated(object sender, System.EventArgs e)
		{
			this.ShowControls();
		}

		private void NoteForm_Deactivate(object sender, System.EventArgs e)
		{
			this.HideControls();
		}

		private void colorMenuItem_Click(
			System.Object sender, System.EventArgs e)
		{
			
			// The clicked MenuItem's position becomes the scheme number, so the third item sets
			// Scheme to 2.
			System.Windows.Forms.MenuItem m = (System.Windows.Forms.MenuItem)sender;
			this.Scheme = m.Index;
		}

		private void NoteForm_SizeChanged(object sender, System.EventArgs e)
		{
			// Dragging moves the window on every mouse move, so OnModified can fire many times
			// during one drag.
			CommandHandler?.OnModified();
		}
		private void NoteForm_LocationChanged(object sender, System.EventArgs e)
		{
			CommandHandler?.OnModified();
		}

		private void noteTextBox_TextChanged(object sender, System.EventArgs e)
		{
			CommandHandler?.OnModified();
		}

		private void noteForm_MouseDown(object sender, MouseEventArgs e)
		{
			// The form, the drag bar and the label all start a drag here. The offset remembers
			// where inside the sender the button went down.
			this._isNoteMoving = true;
			this._noteClickOffset = new Point(e.X, e.Y);
		}
		private void noteForm_MouseUp(object sender, MouseEventArgs e)
		{
			this._isNoteMoving = false;
		}
		/// <summary>
		/// Drag handler shared by the form, the label and the drag bar: the offset and the position
		/// are both in the coordinates of whichever control got the mouse, so the note moves by the
		/// pointer's movement wherever that control sits.
		/// </summary>
		private void noteForm_MouseMove(object sender, MouseEventArgs e)
		{
			if (this._isNoteMoving)
			{
				// The pointer is taken into working-area coordinates, which SetDesktopLocation and
				// the snapping below use.
				Point point = this.PointToScreen(new Point(e.X, e.Y));
				// With the working area at (0,0), a pointer at screen (400,300) and an offset of
				// (50,10), the note moves to (350,290).
				int newLeft = point.X - System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.X - this._noteClickOffset.X;
				int newTop = point.Y - System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Y - this._noteClickOffset.Y;

				int screenWidth =  System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;
				int screenHeight = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;

				// Snap to left or top
				if (-10 <= newLeft && newLeft <= 10)
				{
					newLeft = 0;
				}
				if (-10 <= newTop && newTop <= 10)
				{
					newTop = 0;
				}

				// Snap to right or bottom
				if (screenWidth-10 <= newLeft + this.Width && newLeft + this.Width <= screenWidth+10)
				{
					newLeft = screenWidth - this.Width;
				}
				if (screenHeight - 10 <= newTop + this.Height && newTop + this.Height <= screenHeight+10)
				{
					newTop = screenHeight - this.Height;
				}

				this.SetDesktopLocation(newLeft, newTop);
			}
			
		}
		private void noteForm_DoubleClick(object sender, EventArgs e)
		{
			// Double-clicking the form or the label switches to editing. The text box keeps its
			// text, so no copy is needed this way.
			this.ActivateTextBox(true);
		}
		private void noteLabel_DoubleClick(object sender, EventArgs e)
		{
			// The label forwards to the form's stored delegates, so it acts as part of the drag
			// surface. The sender is the label, so coordinates are label-relative.
			this.NoteFormDoubleClickHandler(sender, e);
		}
		private void noteLabel_MouseDown(object sender, MouseEventArgs e)
		{
			this.NoteFormMouseDownHandler(sender, e);
		}
		private void noteLabel_MouseUp(object sender, MouseEventArgs e)
		{
			this.NoteFormMouseUpHandler(sender, e);
		}
		private void noteLabel_MouseMove(object sender, MouseEventArgs e)
		{
			this.NoteFormMouseMoveHandler(sender, e);
		}
		private void noteTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Escape leaves editing and copies the edited text back into the read-only label.
			if (e.KeyChar == (char)Keys.Escape)
			{
				this.ActivateTextBox(false);
			}
		}

		private void copyNoteTextMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			// Copies the whole text as a plain string.
			Clipboard.SetDataObject(this.noteTextBox.Text);
		}

		private void uppercaseNoteTextMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			// Assigning Text raises TextChanged and so OnModified. In chromeless mode the label
			// shows the new case only after ActivateTextBox(false).
			this.noteTextBox.Text = this.noteTextBox.Text.ToUpper();
		}

		private void lowercaseNoteTextMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			this.noteTextBox.Text = this.noteTextBox.Text.ToLower();
		}

		private void manageNotesMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			// The flag chooses which singleton manager window is brought forward.
			if (ConfigurationService.IsFeatureEnabled(FeatureFlagName.USE_BETTER_NOTE_MANAGER))
			{
				NoteManagementFormNew.Instance.ShowAndBringToFront();
			}
			else
			{
				NoteManagementForm.Instance.ShowAndBringToFront();
			}
		}

		private void duplicateNoteMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			// Only the text is passed on; this form's colors, size and position are not handed
			// over here.
			NoteService.CreateNewNote(this.noteTextBox.Text);
		}

		private void deleteNoteMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			this.CommandHandler?.OnDelete();
		}

		private void saveAllNotesMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			NoteService.SaveNotes();
		}

		private void styleMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			this.CommandHandler?.OnShowStyleSettings();
		}

		private void closeMenuItem_Click(System.Object sender, System.EventArgs e)
		{
			// Takes the same path as CloseNote, so the handler decides what closing means.
			this.CloseNote();
		}
		#endregion 
	}
}
