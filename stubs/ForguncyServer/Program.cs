// Stand-in for the Forguncy server's part that serves a plug-in's custom APIs, not the server itself:
// GET /customApi/{api class}/{method}/... calls that [Get] method of the plug-in's ForguncyApi
// subclass. The user files folder comes from the setting UserFilesFolder (--UserFilesFolder <dir>).
using System.Reflection;
using GrapeCity.Forguncy.ServerApi;

var app = WebApplication.CreateBuilder(args).Build();
var userFilesFolder = app.Configuration["UserFilesFolder"]
    ?? throw new InvalidOperationException("Set the user files folder: --UserFilesFolder <dir>");
var apiTypes = typeof(ActiveReportsViewerCommand.ActiveReportsApi).Assembly.GetTypes()
    .Where(type => type.IsSubclassOf(typeof(ForguncyApi)) && !type.IsAbstract);

app.MapGet("/customApi/{api}/{method}/{**rest}", async (HttpContext context, string api, string method) =>
{
    var apiType = apiTypes.FirstOrDefault(type => type.Name == api);
    var target = apiType?.GetMethod(method);
    if (target?.GetCustomAttribute<GetAttribute>() == null)
    {
        context.Response.StatusCode = StatusCodes.Status404NotFound;
        return;
    }

    var instance = (ForguncyApi)Activator.CreateInstance(apiType);
    instance.Context = context;
    instance.ServerUserCustomCellTypeFilesFolderName = userFilesFolder;
    await (Task)target.Invoke(instance, null);
});

app.Run();
