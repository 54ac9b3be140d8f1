// Stand-in for the Forguncy SDK's command types: only the members this plug-in calls. The Forguncy
// Designer hands in the builder context and creates the command's designer.
using System.ComponentModel;
using System.Windows.Input;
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

    public abstract class CommandDesigner<T> where T : Command
    {
        public T Command { get; set; }

        public virtual EditorSetting GetEditorSetting(PropertyDescriptor property, IBuilderCommandContext builderContext)
        {
            return null;
        }
    }

    public abstract class EditorSetting
    {
    }

    public class HyperlinkEditorSetting : EditorSetting
    {
        public ICommand Command { get; }

        public HyperlinkEditorSetting(ICommand command)
        {
            Command = command;
        }
    }
}
