/*
 * A dialog window that passes user actions to a MainPresenter and shows what the presenter reports
 * through the IProgressWindow methods; a chosen file path goes to InstallLicense.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Limilabs;

internal sealed class MainForm : Form, IProgressWindow
{
	private readonly MainPresenter presenter;

	private IContainer components;

	private LinkLabel linkLabel;

	private Button cancelButton;

	private Button openButton;

	private OpenFileDialog openFileDialog;

	public MainForm(AppSettings settings)
	{
		// The presenter is created before InitializeComponent, so the controls are still null
		// while its constructor runs.
		presenter = new MainPresenter(this, settings);
		InitializeComponent();
		using (Stream stream = ResourceLoader.abl(Messages.amh(970801615)))
		{
			Icon = new Icon(stream);
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		presenter.ShowProcessName();
	}

	private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		presenter.OpenLink(Messages.amh(970801645));
	}

	private void OnOpenClicked(object sender, EventArgs e)
	{
		openFileDialog.Filter = Messages.amh(970801554);
		if (openFileDialog.ShowDialog() == DialogResult.OK)
		{
			presenter.InstallLicense(openFileDialog.FileName);
		}
	}

	public void ShowProcessName(string text)
	{
		// Appends the separator and text to the current title, so each call adds another piece.
		Text = Text + Messages.amh(970801487) + text;
	}

	public void ShowError(string message)
	{
		MessageBox.Show(this, message, Messages.amh(970801493), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}

	public void ShowInfo(string message)
	{
		MessageBox.Show(this, message, Messages.amh(970801505), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
	/// Builds the controls; the link covers characters 35 to 62 of the label text, and the cancel
	/// button's DialogResult closes the form with Cancel when it is shown with ShowDialog.
	/// </summary>
	private void InitializeComponent()
	{
		linkLabel = new LinkLabel();
		cancelButton = new Button();
		openButton = new Button();
		openFileDialog = new OpenFileDialog();
		SuspendLayout();
		linkLabel.AutoSize = true;
		linkLabel.LinkArea = new LinkArea(35, 28);
		linkLabel.Location = new Point(12, 27);
		linkLabel.Name = Messages.amh(970801527);
		linkLabel.Size = new Size(311, 17);
		linkLabel.TabIndex = 2;
		linkLabel.TabStop = true;
		linkLabel.Text = Messages.amh(970801414);
		linkLabel.UseCompatibleTextRendering = true;
		linkLabel.LinkClicked += OnLinkClicked;
		cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Location = new Point(234, 67);
		cancelButton.Name = Messages.amh(970817224);
		cancelButton.Size = new Size(140, 23);
		cancelButton.TabIndex = 0;
		cancelButton.Text = Messages.amh(970817243);
		cancelButton.UseVisualStyleBackColor = true;
		openButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		openButton.Location = new Point(88, 67);
		openButton.Name = Messages.amh(970817269);
		openButton.Size = new Size(140, 23);
		openButton.TabIndex = 1;
		openButton.Text = Messages.amh(970817156);
		openButton.UseVisualStyleBackColor = true;
		openButton.Click += OnOpenClicked;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(383, 102);
		Controls.Add(openButton);
		Controls.Add(cancelButton);
		Controls.Add(linkLabel);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		Name = Messages.amh(970817187);
		StartPosition = FormStartPosition.CenterScreen;
		Text = Messages.amh(970817210);
		ResumeLayout(false);
		PerformLayout();
	}

	/// <summary>
	/// The explicit implementation lets the presenter close the window through IProgressWindow.
	/// </summary>
	void IProgressWindow.Close()
	{
		Close();
	}
}
