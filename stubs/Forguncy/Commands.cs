// Stand-in for the Forguncy SDK's command types: only the members this plug-in calls. The Forguncy
// Designer hands in the builder context.
using GrapeCity.Forguncy.Plugin;

namespace GrapeCity.Forguncy.Commands
{
    public abstract class Command
    {
    }

    public interface IBuilderCommandContext : IBuilderContextBase
    {
        string ForguncyUploadFilesFolderPath { get; }
    }
}
