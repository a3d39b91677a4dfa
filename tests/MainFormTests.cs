/*
 * UI tests build MainForm with default settings, then check the icon and title it sets when shown
 * and that its Cancel button ends a modal dialog.
 */
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class MainFormTests
{
    [Fact]
    public void OpeningGivesThePlaceholderIconAndAppendsTheProcessName()
    {
        using (MainForm form = new MainForm(new AppSettings()))
        {
            form.Show();
            // The pixel at the centre of the icon must be the light grey of the placeholder icon.
            Assert.Equal(Color.FromArgb(192, 192, 192).ToArgb(), form.Icon.ToBitmap().GetPixel(16, 16).ToArgb());
            // The title is two message-table strings followed by the current process name.
            Assert.Equal(Messages.amh(970817210) + Messages.amh(970801487) + Process.GetCurrentProcess().ProcessName, form.Text);
            form.Close();
        }
    }

    [Fact]
    public void CancelClosesTheDialog()
    {
        using (MainForm form = new MainForm(new AppSettings()))
        {
            Button cancel = form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.Cancel);
            // The click waits for Shown so that ShowDialog's modal loop is already running and can
            // return the button's result.
            form.Shown += (sender, e) => cancel.PerformClick();
            Assert.Equal(DialogResult.Cancel, form.ShowDialog());
        }
    }
}
