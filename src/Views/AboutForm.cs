/*
 * Shows a fixed-size about dialog with the program name, version text filled in on Load, a link
 * that opens the program's website in the default browser, and a Close button.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CurlyNotes.Views
{
	/// <summary>
	/// Summary description for AboutForm.
	/// </summary>
	public class AboutForm : Form
	{
		Button aboutOkButton;
		Label appNameLabel;
		Label infoLabel;
		LinkLabel websiteLabel;
		Container components;
		
		public AboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// aboutOkButton has DialogResult Cancel and is both AcceptButton and CancelButton, so
		/// Enter and Escape also close the dialog.
		/// </summary>
		private void InitializeComponent()
		{
			this.aboutOkButton = new System.Windows.Forms.Button();
			this.appNameLabel = new System.Windows.Forms.Label();
			this.infoLabel = new System.Windows.Forms.Label();
			this.websiteLabel = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// aboutOkButton
			// 
			this.aboutOkButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.aboutOkButton.BackColor = System.Drawing.SystemColors.Control;
			this.aboutOkButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.aboutOkButton.Location = new System.Drawing.Point(117, 113);
			this.aboutOkButton.Name = "aboutOkButton";
			this.aboutOkButton.Size = new System.Drawing.Size(64, 32);
			this.aboutOkButton.TabIndex = 0;
			this.aboutOkButton.Text = "&Close";
			this.aboutOkButton.UseVisualStyleBackColor = true;
			this.aboutOkButton.Click += new System.EventHandler(this.aboutOkButton_Click);
			// 
			// appNameLabel
			// 
			this.appNameLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.appNameLabel.BackColor = System.Drawing.SystemColors.Control;
			this.appNameLabel.Font = new System.Drawing.Font("Comic Sans MS", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.appNameLabel.Location = new System.Drawing.Point(9, 8);
			this.appNameLabel.Name = "appNameLabel";
			this.appNameLabel.Size = new System.Drawing.Size(280, 32);
			this.appNameLabel.TabIndex = 3;
			this.appNameLabel.Text = "Curly Notes";
			// 
			// infoLabel
			// 
			this.infoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.infoLabel.BackColor = System.Drawing.SystemColors.Control;
			this.infoLabel.Font = new System.Drawing.Font("Comic Sans MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.infoLabel.Location = new System.Drawing.Point(9, 40);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(280, 57);
			this.infoLabel.TabIndex = 4;
			this.infoLabel.Text = "<Info Here>";
			// 
			// websiteLabel
			// 
			this.websiteLabel.AutoSize = true;
			this.websiteLabel.Location = new System.Drawing.Point(114, 97);
			this.websiteLabel.Name = "websiteLabel";
			this.websiteLabel.Size = new System.Drawing.Size(68, 13);
			this.websiteLabel.TabIndex = 5;
			this.websiteLabel.TabStop = true;
			this.websiteLabel.Tag = "";
			this.websiteLabel.Text = "Visit Website";
			this.websiteLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.websiteLabel_LinkClicked);
			// 
			// AboutForm
			// 
			this.AcceptButton = this.aboutOkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.aboutOkButton;
			this.ClientSize = new System.Drawing.Size(298, 152);
			this.Controls.Add(this.websiteLabel);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this.appNameLabel);
			this.Controls.Add(this.aboutOkButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.Text = "About Curly Notes";
			this.Load += new System.EventHandler(this.AboutForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        private void aboutOkButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		
		private void AboutForm_Load(object sender, System.EventArgs e)
		{
			infoLabel.Text = "Version 16.1\r\n" +
				"Copyright (C) 2021 Jane Roe";
		}
		
		private void websiteLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("http://notes-author.example/");
		}

    }
}
