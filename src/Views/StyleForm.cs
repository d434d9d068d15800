/*
 * Lets the user change a note's font, colour scheme and opacity, and reports each change at once
 * through StyleHandler while the dialog stays open. The constructor fills the controls from the
 * note's current values before any handler can be set, so filling them reports nothing. It then
 * adds one toggle-style radio button per palette entry to the colour panel, each tagged with its
 * position.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CurlyNotes.Services;

namespace CurlyNotes.Views
{
	/// <summary>
	/// Style dialog of a note. Each change goes at once to the StyleHandler, so the open note
	/// changes while the dialog is open.
	/// </summary>
	public class StyleForm : Form
	{
		Label fontLabel;
		Button fontButton;
		Label colorLabel;
		FlowLayoutPanel colorPanel;
		Label opacityLabel;
		NumericUpDown opacityUpDown;
		Button closeButton;
		FontDialog fontDialog;
		
		/// <summary>
		/// Set after construction; while it is null, changes only update the dialog itself.
		/// </summary>
		public INoteStyleHandler StyleHandler { get; set; }
		
		/// <summary>
		/// Starts from the note's font, colour-scheme number and opacity. There is one colour
		/// choice for each entry of ColorSchemeService.NoteColors, by its position in the list.
		/// </summary>
		public StyleForm(Font font, int colorScheme, double opacity)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			this.fontDialog.Font = font;
			this.fontButton.Text = font.Name + ", " + font.SizeInPoints + "pt";
			// An opacity of 0.7 shows as 70. The control runs from 10 to 100, so an opacity
			// outside 0.1 to 1 makes this assignment throw.
			this.opacityUpDown.Value = Convert.ToDecimal(Math.Round(opacity * 100));
			
			for (int i = 0; i < ColorSchemeService.NoteColors.Count; i++)
			{
				var colorRadioButton = new RadioButton
				{
					Appearance = Appearance.Button,
					BackColor = ColorSchemeService.NoteColors[i],
					Checked = i == colorScheme,
					Size = new Size(24, 24),
					Tag = i
				};
				// Subscribed after Checked is set, so the initial choice raises no change.
				colorRadioButton.CheckedChanged += new EventHandler(this.colorRadioButton_CheckedChanged);
				this.colorPanel.Controls.Add(colorRadioButton);
			}
		}
		
		private void InitializeComponent()
		{
			this.fontLabel = new System.Windows.Forms.Label();
			this.fontButton = new System.Windows.Forms.Button();
			this.colorLabel = new System.Windows.Forms.Label();
			this.colorPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.opacityLabel = new System.Windows.Forms.Label();
			this.opacityUpDown = new System.Windows.Forms.NumericUpDown();
			this.closeButton = new System.Windows.Forms.Button();
			this.fontDialog = new System.Windows.Forms.FontDialog();
			((System.ComponentModel.ISupportInitialize)(this.opacityUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// fontLabel
			// 
			this.fontLabel.Location = new System.Drawing.Point(9, 13);
			this.fontLabel.Name = "fontLabel";
			this.fontLabel.Size = new System.Drawing.Size(80, 16);
			this.fontLabel.TabIndex = 0;
			this.fontLabel.Text = "Font:";
			// 
			// fontButton
			// 
			this.fontButton.Location = new System.Drawing.Point(90, 8);
			this.fontButton.Name = "fontButton";
			this.fontButton.Size = new System.Drawing.Size(176, 24);
			this.fontButton.TabIndex = 1;
			this.fontButton.UseVisualStyleBackColor = true;
			this.fontButton.Click += new System.EventHandler(this.fontButton_Click);
			// 
			// colorLabel
			// 
			this.colorLabel.Location = new System.Drawing.Point(9, 45);
			this.colorLabel.Name = "colorLabel";
			this.colorLabel.Size = new System.Drawing.Size(80, 16);
			this.colorLabel.TabIndex = 2;
			this.colorLabel.Text = "Colour:";
			// 
			// colorPanel
			// 
			this.colorPanel.Location = new System.Drawing.Point(90, 40);
			this.colorPanel.Name = "colorPanel";
			this.colorPanel.Size = new System.Drawing.Size(176, 60);
			this.colorPanel.TabIndex = 3;
			// 
			// opacityLabel
			// 
			this.opacityLabel.Location = new System.Drawing.Point(9, 111);
			this.opacityLabel.Name = "opacityLabel";
			this.opacityLabel.Size = new System.Drawing.Size(80, 16);
			this.opacityLabel.TabIndex = 4;
			this.opacityLabel.Text = "Opacity (%):";
			// 
			// opacityUpDown
			// 
			this.opacityUpDown.Location = new System.Drawing.Point(90, 108);
			this.opacityUpDown.Minimum = new decimal(new int[] {10, 0, 0, 0});
			this.opacityUpDown.Name = "opacityUpDown";
			this.opacityUpDown.Size = new System.Drawing.Size(64, 20);
			this.opacityUpDown.TabIndex = 5;
			this.opacityUpDown.Value = new decimal(new int[] {100, 0, 0, 0});
			this.opacityUpDown.ValueChanged += new System.EventHandler(this.opacityUpDown_ValueChanged);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(105, 140);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(64, 32);
			this.closeButton.TabIndex = 6;
			this.closeButton.Text = "&Close";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// StyleForm
			// 
			this.AcceptButton = this.closeButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(274, 180);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.opacityUpDown);
			this.Controls.Add(this.opacityLabel);
			this.Controls.Add(this.colorPanel);
			this.Controls.Add(this.colorLabel);
			this.Controls.Add(this.fontButton);
			this.Controls.Add(this.fontLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StyleForm";
			this.ShowInTaskbar = false;
			this.Text = "Note Style";
			((System.ComponentModel.ISupportInitialize)(this.opacityUpDown)).EndInit();
			this.ResumeLayout(false);

		}

		private void fontButton_Click(object sender, System.EventArgs e)
		{
			// Cancelling the font dialog leaves both the button text and the note unchanged.
			if (fontDialog.ShowDialog() == DialogResult.OK)
			{
				fontButton.Text = fontDialog.Font.Name + ", " + fontDialog.Font.SizeInPoints + "pt";
				StyleHandler?.OnFontChanged(fontDialog.Font);
			}
		}
		
		/// <summary>
		/// Only the choice that becomes checked reports, with its position in the palette.
		/// </summary>
		private void colorRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			var colorRadioButton = (RadioButton)sender;
			if (colorRadioButton.Checked)
			{
				StyleHandler?.OnColorSchemeChanged((int)colorRadioButton.Tag);
			}
		}
		
		/// <summary>
		/// The control counts in percent; the note takes opacity from 0 to 1.
		/// </summary>
		private void opacityUpDown_ValueChanged(object sender, System.EventArgs e)
		{
			// A value of 60 becomes 0.6, and the minimum of 10 gives 0.1.
			StyleHandler?.OnOpacityChanged(Convert.ToDouble(opacityUpDown.Value) / 100.0);
		}
		
		private void closeButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
