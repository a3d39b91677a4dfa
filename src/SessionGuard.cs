/*
 * Keeps one process-wide instance, built in the static constructor from the settings
 * SessionFactory.aft returns. While settings.aec reports a state other than SessionState.None,
 * GetStatusMessage returns DefaultMessage and Transform marks about a quarter of the distinct
 * strings it sees for AppendSuffix, answering the same way each time for a given string.
 * OnSessionTimer, handed to SessionTimer, waits five minutes, throws ExpiredMessage if
 * settings.aeb is true, and otherwise runs a callback that returns a DialogResult.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

#endregion

/// <summary>
///   Security settings holder.
/// </summary>
internal sealed partial class SessionGuard
{
    internal static string DefaultMessage;

    internal static string SecondaryMessage;

    internal static string ExpiredMessage;
    private readonly SessionTimer timer;
    private static SessionGuard instance;

    static SessionGuard()
    {
        DefaultMessage = Messages.amh(970817092);
        SecondaryMessage = Messages.amh(970801414);
        ExpiredMessage = Messages.amh(970817045);
        SetInstance(new SessionGuard(SessionFactory.aft()));
    }

    /// <summary>
    ///   Holds information about license.
    /// </summary>
    private readonly AppSettings settings;

    private readonly Random random = new Random();

    /// <summary>
    /// Remembers for each input string whether it gets a suffix, so repeats of a string are treated
    /// alike.
    /// </summary>
    private readonly Dictionary<string, bool> appendDecisions = new Dictionary<string, bool>();

    private readonly object syncRoot = new object();

    /// <summary>
    ///   Initializes a new instance of the <see cref = "SessionGuard" /> class.
    /// </summary>
    /// <param name = "info">The info.</param>
    public SessionGuard(AppSettings info)
    {
        settings = info;
        timer = new SessionTimer(settings, OnSessionTimer);
    }

    internal static SessionGuard GetInstance()
    {
        return instance;
    }

    private static void SetInstance(SessionGuard guard)
    {
        instance = guard;
    }

    private void ThrowIfExpired()
    {
        if (settings.aeb())
        {
            throw new Exception(ExpiredMessage);
        }
    }

    /// <summary>
    ///   Returns true if no restriction applies.
    /// </summary>
    /// <returns></returns>
    private bool IsUnrestricted()
    {
        return settings.aec() == SessionState.None;
    }

    /// <summary>
    ///   Returns the status message.
    /// </summary>
    /// <returns></returns>
    public string GetStatusMessage()
    {
        if (!IsUnrestricted())
            return DefaultMessage;
        return Messages.amh(970817210);
    }

    private bool ShouldAppendSuffix()
    {
        // True for random values 0 to 24 out of 0 to 99, so about one time in four.
        return random.Next(100) < 25;
    }

    /// <summary>
    ///   Appends a suffix to the specified value when restrictions apply.
    /// </summary>
    /// <param name = "from">The value.</param>
    /// <returns></returns>
    public string Transform(string from)
    {
        if (IsUnrestricted())
            return from;
        if (string.IsNullOrEmpty(from))
            return from;
        if (!appendDecisions.ContainsKey(from))
        {
            lock (syncRoot)
            {
                // Checked again inside the lock so that two threads can't both add the same key.
                if (!appendDecisions.ContainsKey(from))
                    appendDecisions.Add(from, ShouldAppendSuffix());
            }
        }
        if (!appendDecisions[from])
            return from;
        return AppendSuffix(from);
    }

    internal string AppendSuffix(string from)
    {
        string s = NameSuffixes.azq(from);
        // Returns the input unchanged when no suffix is found or the second lookup gives null.
        if (string.IsNullOrEmpty(s) || NameSuffixes.azs(s) == null)
            return from;
        return NameSuffixes.azu(from) + Messages.amh(970817409) + s;
    }

    internal void Refresh()
    {
        if (IsUnrestricted())
            return;
        timer.adj();
    }

    private void OnSessionTimer(AppSettings info)
    {
        var context = new WatchdogContext();
        context.Session = info;
        // Blocks the thread running the callback for five minutes before the expiry check.
        Thread.Sleep(TimeSpan.FromMinutes(5));
        ThrowIfExpired();

        // Exceptions from the callback are swallowed and its result is discarded.
        RetryHelper.TryInvokeFunc(new ResultCallback<DialogResult>(context.tu));
    }

    private sealed partial class WatchdogContext
    {
        public AppSettings Session;
    }
}
