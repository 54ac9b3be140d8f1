using System.ComponentModel;
using GrapeCity.Forguncy.Commands;

namespace ActiveReportsViewerCommand.Controls
{
    /// <summary>
    /// The Forguncy Designer creates this for the command, which names it in its DesignerAttribute.
    /// The Files property opens the editor window for all four settings.
    /// </summary>
    public class ActiveReportsViewerCommandDesigner : CommandDesigner<ActiveReportsViewerCommand>
    {
        public override EditorSetting GetEditorSetting(PropertyDescriptor property, IBuilderCommandContext builderContext)
        {
            if (property.Name == nameof(ActiveReportsViewerCommand.Files))
            {
                return new HyperlinkEditorSetting(new OpenEditorWindowCommand(this, builderContext));
            }

            return base.GetEditorSetting(property, builderContext);
        }
    }

    public class OpenEditorWindowCommand : DesignerCommand<ActiveReportsViewerCommandDesigner>
    {
        private readonly IBuilderCommandContext _builderContext;

        public OpenEditorWindowCommand(ActiveReportsViewerCommandDesigner owner, IBuilderCommandContext builderContext) : base(owner)
        {
            _builderContext = builderContext;
        }

        /// <summary>
        /// OK writes the edited settings back into the command; Cancel changes nothing.
        /// </summary>
        public override void Execute(object parameter)
        {
            var viewModel = new ActiveReportsEditorViewModel(_builderContext, Owner.Command);
            var window = new ActiveReportsEditorWindow { DataContext = viewModel };
            if (window.ShowDialog() != true)
            {
                return;
            }

            var model = viewModel.Model;
            Owner.Command.ShowSideBar = model.ShowSideBar;
            Owner.Command.LicenseKey = model.LicenseKey;
            Owner.Command.Files = model.Files;
            Owner.Command.PassValueItems = model.PassValueItems;
        }
    }
}
