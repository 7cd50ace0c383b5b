namespace Milaro.Plugin.PrivaZa;

/// <summary>
///     Wait for Privaza server to be up by looking for a string in Privaza's log.
/// </summary>
public class LogFileWaitStrategy : IPrivazaServerWaitStrategy
{
    /// <summary>
    /// Read on every check, so a log path that setup writes after construction is still found.
    /// </summary>
    private readonly Func<string> _logFilename;
    private readonly string _waitValue;

    public LogFileWaitStrategy(Func<string> logFilename, string waitValue)
    {
        _logFilename = logFilename;
        _waitValue = waitValue;
    }

    public bool Wait()
    {
        // The existence check comes first, so File.Copy is never tried on a log the server has not
        // created yet.
        var logFilename = _logFilename();
        return !File.Exists(logFilename) || !LogContains(logFilename, _waitValue);
    }

    public WaitStatus WaitStatus()
    {
        if (Wait())
            return new WaitStatus(_logFilename() + " does not exist or does not yet contain \"" + _waitValue + "\"",
                false, false);

        return new WaitStatus(_logFilename() + " exists and contains \"" + _waitValue + "\"", true, true);
    }

    /**
     * <param name="logFilename">Filename</param>
     * <param name="value">The string to search</param>
     * <returns>boolean indicating whether or not logfile contains value</returns>
     */
    public bool LogContains(string logFilename, string value)
    {
        // A copy left over from an earlier call is removed first, because File.Copy without
        // overwrite throws when the target exists.
        var logCopyLocation = logFilename + ".copy";
        try
        {
            if (File.Exists(logCopyLocation))
                File.Delete(logCopyLocation);

            // Create a new copy since microsoft.io.delete isn't always immediate
            File.Copy(logFilename, logCopyLocation);
            // The match is ordinal and case-sensitive over the whole copied file.
            return File.ReadAllText(logCopyLocation).Contains(value);
        }
        finally
        {
            // Removes the copy even when reading throws. Exceptions from Copy or ReadAllText still
            // reach the caller.
            if (File.Exists(logCopyLocation)) File.Delete(logCopyLocation);
        }
    }
}
