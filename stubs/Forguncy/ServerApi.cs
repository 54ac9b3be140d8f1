// Stand-in for the Forguncy SDK's server API types: only the members this plug-in calls. The
// server stand-in in stubs/ForguncyServer sets them before it calls a [Get] method.
using System;
using Microsoft.AspNetCore.Http;

namespace GrapeCity.Forguncy.ServerApi
{
    public abstract class ForguncyApi
    {
        public HttpContext Context { get; set; }

        public string ServerUserCustomCellTypeFilesFolderName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class GetAttribute : Attribute
    {
    }
}
