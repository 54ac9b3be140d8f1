/*
 * Starts the server in memory with a new temporary user files folder for each test, stores files
 * beneath it, and fetches them by name through GetDesignerFile.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace ActiveReportsViewerCommand.Tests;

/// <summary>
/// GetDesignerFile, called through the server stand-in's routing as the Forguncy server calls it.
/// </summary>
public class ActiveReportsApiTests : IDisposable
{
    /// <summary>
    /// The trailing slash lets the file name follow as the route's rest segment.
    /// </summary>
    private const string GetDesignerFileUrl = "/customApi/ActiveReportsApi/GetDesignerFile/";

    private readonly string _userFilesFolder = Directory.CreateTempSubdirectory().FullName;

    private readonly WebApplicationFactory<Program> _server;

    public ActiveReportsApiTests()
    {
        // The server reads UserFilesFolder at startup and throws without it.
        _server = new WebApplicationFactory<Program>()
            .WithWebHostBuilder(builder => builder.UseSetting("UserFilesFolder", _userFilesFolder));
    }

    public void Dispose()
    {
        _server.Dispose();
        // The recursive delete also removes the stored subfolders.
        Directory.Delete(_userFilesFolder, true);
    }

    private void Store(string folder, string fileName, string content)
    {
        // Files go to ActiveReportsViewerCommand/<folder> beneath the user files folder.
        var path = Path.Combine(_userFilesFolder, "ActiveReportsViewerCommand", folder);
        Directory.CreateDirectory(path);
        File.WriteAllText(Path.Combine(path, fileName), content);
    }

    [Fact]
    public async Task AStoredFileComesBackWholeAsJson()
    {
        const string content = "{\"Name\":\"月度报表\",\"DataSets\":[]}";
        Store("DesignerFiles", "月度 报表.rdlx-json", content);

        // Escaping keeps the space and non-ASCII characters intact in the URL.
        var response = await _server.CreateClient().GetAsync(GetDesignerFileUrl + Uri.EscapeDataString("月度 报表.rdlx-json"));

        Assert.Equal("application/json", response.Content.Headers.ContentType?.MediaType);
        Assert.Equal(content, await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task ANameThatResolvesOutsideTheFolderGetsNoBody()
    {
        // A sibling folder whose name starts with the designer folder's name is outside it too.
        Store("DesignerFiles2", "secret.json", "{\"secret\":1}");

        // %2F keeps the slashes inside the rest segment, so the name resolves to
        // ../DesignerFiles2/secret.json relative to DesignerFiles.
        var response = await _server.CreateClient().GetAsync(GetDesignerFileUrl + "..%2FDesignerFiles2%2Fsecret.json");

        // Only an empty body is required; the status code is not checked.
        Assert.Empty(await response.Content.ReadAsStringAsync());
    }
}
