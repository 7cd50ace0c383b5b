/*
 * FileSystemPlugin is initialized with a null logger factory and its routes are kept. Each test
 * invokes a route by key with a request DTO and checks the response's status or the files in a
 * temp folder. The routes covered are save, read (wildcard or regex, oldest first, optional
 * maximum) and delete.
 */
using Microsoft.Extensions.Logging.Abstractions;
using Milaro.Plugin.FileSystem;
using Milaro.Plugin.FileSystem.Dto;
using Milaro.Plugin.FileSystem.Exceptions;
using Milaro.Plugin.FileSystem.Models;
using Milaro.PluginBase;

public class FileSystemPluginTests : IDisposable
{
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    private readonly List<PluginRoute> _routes;

    public FileSystemPluginTests()
    {
        var plugin = new FileSystemPlugin();
        plugin.Initialize(new PluginInitializationContext { LoggerFactory = NullLoggerFactory.Instance });
        _routes = plugin.GetRoutes().ToList();
    }

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// Single throws if no route, or more than one route, has the key.
    /// </summary>
    private object Dispatch(string key, object request) => _routes.Single(r => r.Key == key).Invoke(request);

    private ImportFileResult Read(string path, string pattern, int? max = null) =>
        (ImportFileResult)((ImportFileResponseDto)Dispatch("fileSystem.onSuccess.readFromPath",
            new ImportFileDto { Path = path, FileInfo = pattern, FileMaxNumber = max })).Result;

    private object Save(string path, string name, string text) => Dispatch("fileSystem.onSuccess.saveToPath",
        new ExportFileDto { Path = path, FileDescription = new FileDescription { Name = name, Binary = System.Text.Encoding.UTF8.GetBytes(text) } });

    private string Delete(string path, string name) => ((DeleteFileResponseDto)Dispatch(
        "fileSystem.onSuccess.deleteFromPath", new DeleteFileDto { Path = path, FileInfo = name })).Result.Status;

    /// <summary>
    /// Each file's content is its own name, and its last write time is moved back by ageMinutes so
    /// that the order of reads can be checked.
    /// </summary>
    private void Write(string name, int ageMinutes)
    {
        var path = Path.Combine(_dir, name);
        File.WriteAllText(path, name);
        File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddMinutes(-ageMinutes));
    }

    [Fact]
    public void SaveWritesTheFile()
    {
        var response = (ExportFiletResponseDto)Save(_dir, "a.txt", "abc");
        Assert.Equal("OK", response.Result.Status);
        Assert.Equal("abc", File.ReadAllText(Path.Combine(_dir, "a.txt")));
    }

    [Fact]
    public void ReadTakesWildcardOrRegexOldestFirstUpToMax()
    {
        Write("new.txt", 1);
        Write("old.txt", 30);
        Write("mid.txt", 10);
        Write("data.xml", 5);

        // The *.txt files are old (30 minutes), mid (10) and new (1); oldest first with a maximum
        // of 2 gives old then mid, and data.xml never matches.
        var wildcard = Read(_dir, "*.txt", 2);
        Assert.Equal(new[] { "old.txt", "mid.txt" }, wildcard.FilesDescription.Select(f => f.Name));
        Assert.Equal("old.txt", System.Text.Encoding.UTF8.GetString(wildcard.FilesDescription[0].Binary));

        // The regex matches data.xml (5 minutes) and new.txt (1 minute), returned oldest first;
        // without a maximum both come back.
        var regex = Read(_dir, "^(new|data)\\.(txt|xml)$");
        Assert.Equal(new[] { "data.xml", "new.txt" }, regex.FilesDescription.Select(f => f.Name));
        // A pattern matching nothing gives the NOT_FOUND status instead of throwing.
        Assert.Equal("NOT_FOUND", Read(_dir, "*.json").Status);
    }

    [Fact]
    public void DeleteRemovesTheFileAndReportsAMissingOne()
    {
        Write("a.txt", 0);
        Assert.Equal("OK", Delete(_dir, "a.txt"));
        Assert.False(File.Exists(Path.Combine(_dir, "a.txt")));
        // Deleting the same name a second time reports NOT_FOUND.
        Assert.Equal("NOT_FOUND", Delete(_dir, "a.txt"));
    }

    [Fact]
    public void NameLeavingTheFolderIsRefused()
    {
        var inner = Directory.CreateDirectory(Path.Combine(_dir, "inner")).FullName;
        Write("outside.txt", 0);
        // Names that climb out of the target folder with ../ throw FileManagementException for
        // both save and delete; the checks below confirm that nothing outside was written or
        // removed.
        Assert.Throws<FileManagementException>(() => Save(inner, "../escaped.txt", "x"));
        Assert.Throws<FileManagementException>(() => Delete(inner, "../outside.txt"));
        Assert.True(File.Exists(Path.Combine(_dir, "outside.txt")));
        Assert.False(File.Exists(Path.Combine(_dir, "escaped.txt")));
    }

    [Fact]
    public void MissingFolderGivesItsError()
    {
        var missing = Path.Combine(_dir, "missing");
        // For a missing folder, read and delete answer WRONG_PATH while save throws.
        Assert.Equal("WRONG_PATH", Read(missing, "*").Status);
        Assert.Equal("WRONG_PATH", Delete(missing, "a.txt"));
        var e = Assert.Throws<FileManagementException>(() => Save(missing, "a.txt", "x"));
        Assert.Contains("not exists", e.Message);
    }
}
