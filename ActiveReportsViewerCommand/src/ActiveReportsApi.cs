using GrapeCity.Forguncy.ServerApi;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.IO;
using System.Net;
using Microsoft.AspNetCore.Http;

namespace ActiveReportsViewerCommand
{
    public class ActiveReportsApi : ForguncyApi
    {
        public const string SubFolder = "ActiveReportsViewerCommand/DesignerFiles";

        [Get]
        public async Task GetDesignerFile()
        {
            // Only the last path segment is used, URL-decoded, so an encoded separator or ".." can
            // still appear in the name.
            var fileName = WebUtility.UrlDecode(Context.Request.Path.Value.Split('/').LastOrDefault());
            var rootFolder = Path.GetFullPath(Path.Combine(ServerUserCustomCellTypeFilesFolderName, SubFolder));
            // GetFullPath collapses "..", and the check below appends a separator so a sibling
            // such as "DesignerFiles2" does not pass as a prefix match.
            var filePath = Path.GetFullPath(Path.Combine(rootFolder, fileName));

            // Check if the file is within the root folder.
            if (filePath.StartsWith(rootFolder + Path.DirectorySeparatorChar))
            {
                // Read the content of the file.
                var content = System.IO.File.ReadAllText(filePath, Encoding.UTF8);

                // Set the headers and write the content to the response.
                Context.Response.Headers["Content-Type"] = "application/json";
                // Names resolving outside the folder get no body written.
                await Context.Response.WriteAsync(content, Encoding.UTF8);
            }
        }
    }
}
