using System;

/// <summary>
/// The program's settings: the folder that licence files are installed into.
/// </summary>
internal sealed class AppSettings
{
    /// <summary>
    /// By default the program's own folder.
    /// </summary>
    public string LicenseFolder { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
}
