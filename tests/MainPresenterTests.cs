/*
 * Tests MainPresenter against a window that records each call as a string. Each test gets two
 * temporary directories, a source and a licence folder, which the constructor creates and Dispose
 * deletes. xUnit builds a new instance for every test, so no directory is shared between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Limilabs;
using Xunit;

public class MainPresenterTests : IDisposable
{
    /// <summary>
    /// ShowError records only "error" and not the message, so the assertions do not depend on the
    /// error text.
    /// </summary>
    private sealed class RecordingWindow : IProgressWindow
    {
        public readonly List<string> Calls = new List<string>();

        public void ShowProcessName(string name) { Calls.Add("name:" + name); }
        public void ShowError(string message) { Calls.Add("error"); }
        public void ShowInfo(string message) { Calls.Add("info:" + message); }
        public void Close() { Calls.Add("close"); }
    }

    /// <summary>
    /// The "N" format gives 32 hex digits with no hyphens, so each run uses fresh directory names.
    /// </summary>
    private readonly string source = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly RecordingWindow window = new RecordingWindow();
    private readonly MainPresenter presenter;

    public MainPresenterTests()
    {
        Directory.CreateDirectory(source);
        Directory.CreateDirectory(folder);
        presenter = new MainPresenter(window, new AppSettings { LicenseFolder = folder });
    }

    public void Dispose()
    {
        Directory.Delete(source, true);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void InstallingCopiesEachFileIntoTheLicenceFolderAndCloses()
    {
        foreach (string name in new[] { "first.xml", "second.lic" })
        {
            // The list is cleared on each pass, so every file's calls are checked on their own.
            window.Calls.Clear();
            string file = Path.Combine(source, name);
            File.WriteAllText(file, "content of " + name);

            presenter.InstallLicense(file);

            string copy = Path.Combine(folder, name);
            Assert.Equal("content of " + name, File.ReadAllText(copy));
            // A successful install shows the copied file's destination path and then closes the
            // window.
            Assert.Equal(new[] { "info:" + copy, "close" }, window.Calls);
        }
    }

    [Fact]
    public void InstallingAMissingFileShowsAnErrorAndKeepsTheWindow()
    {
        presenter.InstallLicense(Path.Combine(source, "missing.xml"));

        // A failed install records only the error and no "close", and it leaves the licence folder
        // empty.
        Assert.Equal(new[] { "error" }, window.Calls);
        Assert.Empty(Directory.GetFiles(folder));
    }

    [Fact]
    public void OpeningALinkThatCannotBeStartedShowsAnError()
    {
        // The path points into the empty source directory, so there is nothing to start.
        presenter.OpenLink(Path.Combine(source, "no-such-program"));

        Assert.Equal(new[] { "error" }, window.Calls);
    }
}
