using System;
using System.Diagnostics;
using System.IO;
using Limilabs;

/// <summary>
/// Does the work behind <see cref="MainForm"/>: shows the process name, opens the link and
/// installs the chosen licence file.
/// </summary>
internal sealed class MainPresenter
{
    private readonly IProgressWindow view;

    private readonly AppSettings settings;

    public MainPresenter(IProgressWindow view, AppSettings settings)
    {
        this.view = view;
        this.settings = settings;
    }

    public void ShowProcessName()
    {
        view.ShowProcessName(Process.GetCurrentProcess().ProcessName);
    }

    public void OpenLink(string link)
    {
        try
        {
            Process.Start(link);
        }
        catch (Exception ex)
        {
            view.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// Copies the file into the licence folder under its own name and closes the window. On
    /// failure the error is shown and the window stays.
    /// </summary>
    public void InstallLicense(string fileName)
    {
        string target = Path.Combine(settings.LicenseFolder, Path.GetFileName(fileName));
        try
        {
            File.Copy(fileName, target, true);
        }
        catch (Exception ex)
        {
            view.ShowError(ex.Message);
            return;
        }
        view.ShowInfo(target);
        view.Close();
    }
}
