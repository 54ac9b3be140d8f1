using GrapeCity.Forguncy.Commands;
using System.Collections.Generic;
using System.ComponentModel;

namespace ActiveReportsViewerCommand
{
    /// <summary>
    /// The designer lives in the Controls assembly and is named by type and assembly name, so this
    /// assembly needs no reference to it. All four settings are edited in its editor window, which
    /// the Files property opens.
    /// </summary>
    [Designer("ActiveReportsViewerCommand.Controls.ActiveReportsViewerCommandDesigner, ActiveReportsViewerCommand.Controls")]
    public class ActiveReportsViewerCommand : Command
    {
        [Browsable(false)]
        public bool ShowSideBar { get; set; }

        [Browsable(false)]
        public string LicenseKey { get; set; }

        [DisplayName("报表设置")]
        public List<string> Files { get; set; }

        [Browsable(false)]
        public List<PassValueItem> PassValueItems { get; set; }
    }
}
