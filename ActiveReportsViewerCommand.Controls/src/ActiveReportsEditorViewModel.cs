/*
 * Maps an ActiveReportsViewerCommand to and from the editor state that WPF binds to, and notifies
 * on each change. The sidebar flag and license key live here; the file list and pass-value rows
 * are held by two child view models. The Model setter loads a command into them, and the Model
 * getter builds a new command from them. The constructor creates both children before it assigns
 * Model, because the setter writes into them.
 */
using GrapeCity.Forguncy.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ActiveReportsViewerCommand.Controls
{
    public class ActiveReportsEditorViewModel : ViewModelBase
    {
        /// <summary>
        /// Each read builds a new command. Files the user has not yet created are left out, and so
        /// are rows with no source and no target. For example, rows (A,B) and (null,null) give one
        /// PassValueItem.
        /// </summary>
        public ActiveReportsViewerCommand Model
        {
            get
            {
                return new ActiveReportsViewerCommand()
                {
                    ShowSideBar = ShowSideBar,
                    LicenseKey = LicenseKey,
                    Files = FileListViewModel.Files.Where(v=>v.HasCreated).Select(v => v.FileName).ToList(),
                    PassValueItems = PassValueViewModel.Items.Where(v => !v.IsEmpty()).Select(v => new PassValueItem(v.Source.Value, v.Target.Value)).ToList()
                };
            }
            set
            {
                // A null command leaves the current editor state unchanged.
                if (value != null)
                {
                    ShowSideBar = value.ShowSideBar;
                    LicenseKey = value.LicenseKey;
                    // A null Files or PassValueItems list on the command gives an empty collection
                    // rather than an error.
                    FileListViewModel.Files = new ObservableCollection<FileViewModel>(value.Files?.Select(v => new FileViewModel(FileListViewModel, v)) ?? new List<FileViewModel>());
                    PassValueViewModel.Items = new ObservableCollection<PassValueItemViewModel>(value.PassValueItems?.Select(v => new PassValueItemViewModel(v.Source, v.Target)) ?? new List<PassValueItemViewModel>());
                    // Adds a blank row at the end for the user to fill in. The Model getter drops
                    // that row again because it is empty.
                    PassValueViewModel.TryCreateAnEmptyItem();
                }
            }
        }

        public FileListViewModel FileListViewModel { get; set; }

        public PassValueViewModel PassValueViewModel { get; set; }

        private bool _showSideBar;

        public bool ShowSideBar
        {
            get
            {
                return _showSideBar;
            }
            set
            {
                if (value != _showSideBar)
                {
                    _showSideBar = value;
                    OnPropertyChanged(nameof(ShowSideBar));
                }
            }
        }

        private string _licenseKey;

        public string LicenseKey
        {
            get
            {
                return _licenseKey;
            }
            set
            {
                if (value != _licenseKey)
                {
                    _licenseKey = value;
                    OnPropertyChanged(nameof(LicenseKey));
                }
            }
        }

        public IBuilderCommandContext Context { get; }

        public ActiveReportsEditorViewModel(IBuilderCommandContext context, ActiveReportsViewerCommand command)
        {
            Context = context;
            // Created before Model is assigned below, because the Model setter fills it.
            FileListViewModel = new FileListViewModel(this);
            PassValueViewModel = new PassValueViewModel();
            // Must run last, after both child view models exist.
            Model = command;
        }
    }
}
