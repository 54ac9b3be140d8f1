/*
 * The view model for one designer file in the owning FileListViewModel's list. Its commands act on
 * this row, and it exposes display state that depends on the file name and on whether the file has
 * been created. Removing the row from the list, and removing it after deleting the file from disk,
 * both go through the owner's RemoveFile.
 */
using System.Windows;
using System.Windows.Input;

namespace ActiveReportsViewerCommand.Controls
{
    public class FileViewModel : ViewModelBase
    {
        public FileListViewModel Owner { get; set; }


        private string _fileName;

        /// <summary>
        /// Starts true, so files loaded from a saved command count as already created. The Model
        /// getter in ActiveReportsEditorViewModel keeps only created files.
        /// </summary>
        private bool _hasCreated = true;

        public ICommand EditCommand { get; set; }

        public ICommand RemoveCommand { get; set; }

        public ICommand MoveCommand { get; set; }

        public ICommand ConfirmCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public ICommand SaveCommand { get; set; }

        public bool Moveable
        {
            get
            {
                // A null owner or file list makes the lifted comparison false, so the row cannot
                // be moved. The same happens when there is only one file.
                return Owner?.Files?.Count > 1;
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    OnPropertyChanged(nameof(FileName));
                    // ShortDesignerFile is computed from FileName, so its binding has to be
                    // refreshed too.
                    OnPropertyChanged(nameof(ShortDesignerFile));
                }
            }
        }

        public bool HasCreated
        {
            get { return _hasCreated; }
            set
            {
                if (_hasCreated != value)
                {
                    _hasCreated = value;
                    OnPropertyChanged(nameof(HasCreated));
                    // CreateFileVisibility depends on HasCreated, so both notifications must fire
                    // together for the view to update.
                    OnPropertyChanged(nameof(CreateFileVisibility));
                }
            }
        }

        /// <summary>
        /// The create-file controls are shown only while the file has not been created.
        /// </summary>
        public Visibility CreateFileVisibility
        {
            get
            {
                if (!HasCreated)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public bool IsRdlxJsonFile {
            // The extension comparison is case-sensitive, so ".RDLX-JSON" does not match.
            get { return !string.IsNullOrEmpty(FileName) && System.IO.Path.GetExtension(FileName) == ".rdlx-json"; }
        }

        public string ShortDesignerFile
        {
            get
            {
                if (string.IsNullOrEmpty(FileName))
                {
                    return "";
                }
                else
                {
                    // Drops the first 37 characters, so any non-empty FileName must be at least
                    // that long or Substring throws.
                    return FileName.Substring(37);
                }
            }
        }

        public string DesignerFileLocalPath
        {
            // Throws if Owner or its EditorViewModel is null.
            get { return System.IO.Path.Combine(Owner.DesignerFilesFolder, FileName); }
        }

        public FileViewModel(FileListViewModel owner, string fileName)
        {
            Owner = owner;
            FileName = fileName;
            EditCommand = new EditDesignerFileCommand(this);
            RemoveCommand = new RemoveDesignerFileCommand(this);
            MoveCommand = new MoveDesignerFileCommand(this);
            ConfirmCommand = new GenerateDesignerFileConfirmCommand(this);
            CancelCommand = new GenerateDesignerFileCancelCommand(this);
            SaveCommand = new SaveDesignerFileCommand(this);
        }

        public void Remove()
        {
            Owner.RemoveFile(this);
        }

        /// <summary>
        /// The row leaves the list only if the disk delete succeeded or the file was already
        /// absent. If the delete fails, the row stays and the error has already been shown.
        /// </summary>
        public void DeleteFileFromDisk()
        {
            if (FileHelper.TryDeleteFile(DesignerFileLocalPath))
            {
                Owner.RemoveFile(this);
            }
        }
    }
}
