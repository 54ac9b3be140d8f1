using GrapeCity.Forguncy.Commands;
using System.Collections.Generic;

namespace ActiveReportsViewerCommand
{
    public class ActiveReportsViewerCommand : Command
    {
        public bool ShowSideBar { get; set; }

        public string LicenseKey { get; set; }

        public List<string> Files { get; set; }

        public List<PassValueItem> PassValueItems { get; set; }
    }
}
