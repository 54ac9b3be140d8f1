/*
 * ICommand implementations behind the editor window's buttons. Each holds the view model it acts
 * on as Owner and forwards the real work to it, so file-list, file-row and pass-value logic stays
 * in those view models. CanExecuteChanged is tied to CommandManager.RequerySuggested, so WPF
 * rechecks CanExecute only when it re-queries commands, not the moment Owner state changes.
 * Creating a report takes two steps: GenerateDesignerFileCommand adds a pending row, and that
 * row's confirm or cancel command later creates the file or drops the row. Picked or generated
 * files are copied into the list's designer files folder before a row is added or marked created.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Input;
using Microsoft.Win32;

namespace ActiveReportsViewerCommand.Controls
{
    /// <summary>
    /// A command on a view model. WPF asks CanExecute again whenever it re-queries its commands.
    /// </summary>
    public abstract class DesignerCommand<TOwner> : ICommand
    {
        /// <summary>
        /// A dialog filter is description|pattern, so the open and save dialogs list only
        /// *.rdlx-json files.
        /// </summary>
        protected const string ReportFileFilter = "报表文件 (*.rdlx-json)|*.rdlx-json";

        protected TOwner Owner { get; }

        protected DesignerCommand(TOwner owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Handlers join the global RequerySuggested event, so a changed IsRdlxJsonFile or Moveable
        /// shows in the button state only after the next requery.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public virtual bool CanExecute(object parameter)
        {
            return true;
        }

        public abstract void Execute(object parameter);

        /// <summary>
        /// Opens a folder in the system's file browser, or a file in the program the system has for it.
        /// </summary>
        protected static void OpenWithSystem(string path)
        {
            // UseShellExecute lets the shell open a folder or document path; without it
            // Process.Start would try to run the path as a program.
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }
    }

    public class GenerateDesignerFileCommand : DesignerCommand<FileListViewModel>
    {
        public GenerateDesignerFileCommand(FileListViewModel owner) : base(owner)
        {
        }

        public override void Execute(object parameter)
        {
            // The pending row asks for the name; its Confirm creates the file.
            Owner.AddNewFile(string.Empty, false);
        }
    }

    public class OpenDesignerFileCommand : DesignerCommand<FileListViewModel>
    {
        public OpenDesignerFileCommand(FileListViewModel owner) : base(owner)
        {
        }

        public override void Execute(object parameter)
        {
            var dialog = new OpenFileDialog { Filter = ReportFileFilter };
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // The picked file keeps its own name in the copy, but the row uses the name
            // CopyToDesignerFilesFolder returns.
            var (copied, fileName) = Owner.CopyToDesignerFilesFolder(dialog.FileName, Path.GetFileName(dialog.FileName));
            // If nothing was copied, no row is added.
            if (copied)
            {
                Owner.AddNewFile(fileName, true);
            }
        }
    }

    public class OpenResourceFolderCommand : DesignerCommand<FileListViewModel>
    {
        public OpenResourceFolderCommand(FileListViewModel owner) : base(owner)
        {
        }

        public override void Execute(object parameter)
        {
            // Creating the folder first gives the shell a folder to open even before any file has
            // been stored.
            FileHelper.EnsureExistFolder(Owner.DesignerFilesFolder);
            OpenWithSystem(Owner.DesignerFilesFolder);
        }
    }

    public class GenerateDesignerFileConfirmCommand : DesignerCommand<FileViewModel>
    {
        public GenerateDesignerFileConfirmCommand(FileViewModel owner) : base(owner)
        {
        }

        public override void Execute(object parameter)
        {
            var dialog = new AdditionalOptionDialog { Title = "生成报表文件" };
            dialog.AdditionalCheckBox.Content = "固定页面布局";
            // Cancelling here creates nothing and leaves the pending row as it was.
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            var fileList = Owner.Owner;
            // IsChecked is nullable, so only a checked box asks for the fixed layout; the template
            // is built from the list's data sources, data sets and report parameters into a
            // temporary file.
            var tempFile = FileHelper.GetFrontEndDesignerFile(fileList.DataSources, fileList.DataSets, fileList.ReportParameters, dialog.AdditionalCheckBox.IsChecked == true);
            // The extension is added to the typed name, so a row named Sales is copied as
            // Sales.rdlx-json.
            var (copied, fileName) = fileList.CopyToDesignerFilesFolder(tempFile, Owner.FileName + ".rdlx-json");
            // The temporary file is deleted after the copy returns, whether it copied or not.
            File.Delete(tempFile);
            if (copied)
            {
                // The row takes the name actually used and is marked created.
                Owner.FileName = fileName;
                Owner.HasCreated = true;
            }
        }
    }

    public class GenerateDesignerFileCancelCommand : DesignerCommand<FileViewModel>
    {
        public GenerateDesignerFileCancelCommand(FileViewModel owner) : base(owner)
        {
        }

        public override void Execute(object parameter)
        {
            Owner.Remove();
        }
    }

    public class EditDesignerFileCommand : DesignerCommand<FileViewModel>
    {
        public EditDesignerFileCommand(FileViewModel owner) : base(owner)
        {
        }

        public override bool CanExecute(object parameter)
        {
            // The edit button is enabled only for rows reporting IsRdlxJsonFile.
            return Owner.IsRdlxJsonFile;
        }

        public override void Execute(object parameter)
        {
            // The local file opens in whatever program the system has registered for its
            // extension.
            OpenWithSystem(Owner.DesignerFileLocalPath);
        }
    }

    public class SaveDesignerFileCommand : DesignerCommand<FileViewModel>
    {
        public SaveDesignerFileCommand(FileViewModel owner) : base(owner)
        {
        }

        public override void Execute(object parameter)
        {
            var dialog = new SaveFileDialog { FileName = Owner.ShortDesignerFile, Filter = ReportFileFilter };
            // The dialog has already asked before an existing file is replaced.
            if (dialog.ShowDialog() == true)
            {
                // Overwrite is true because File.Copy would otherwise throw when the chosen target
                // already exists.
                File.Copy(Owner.DesignerFileLocalPath, dialog.FileName, true);
            }
        }
    }

    public class RemoveDesignerFileCommand : DesignerCommand<FileViewModel>
    {
        public RemoveDesignerFileCommand(FileViewModel owner) : base(owner)
        {
        }

        public override void Execute(object parameter)
        {
            var dialog = new AdditionalOptionDialog { Title = "移除文件 " + Owner.ShortDesignerFile };
            dialog.AdditionalCheckBox.Content = "同时从磁盘删除文件";
            if (dialog.ShowDialog() != true)
            {
                return;
            }

            // A checked box calls DeleteFileFromDisk and an unchecked or undetermined one calls
            // Remove; one or the other runs, never both.
            if (dialog.AdditionalCheckBox.IsChecked == true)
            {
                Owner.DeleteFileFromDisk();
            }
            else
            {
                Owner.Remove();
            }
        }
    }

    public class MoveDesignerFileCommand : DesignerCommand<FileViewModel>
    {
        public MoveDesignerFileCommand(FileViewModel owner) : base(owner)
        {
        }

        public override bool CanExecute(object parameter)
        {
            // Enabled according to the row's Moveable, which the list raises on its rows.
            return Owner.Moveable;
        }

        /// <summary>
        /// The parameter is "Up" or "Down".
        /// </summary>
        public override void Execute(object parameter)
        {
            // Equals compares the parameter with the string, so only exactly "Up" moves the row
            // up; anything else, null included, moves it down.
            Owner.Owner.MoveFile(Owner, Equals(parameter, "Up"));
        }
    }

    public class AddPassValueItemCommand : DesignerCommand<PassValueViewModel>
    {
        public AddPassValueItemCommand(PassValueViewModel owner) : base(owner)
        {
        }

        public override void Execute(object parameter)
        {
            // The command ignores its parameter; the view model decides what the new item holds.
            Owner.AddItem();
        }
    }

    public class DeletePassValueItemCommand : DesignerCommand<PassValueViewModel>
    {
        public DeletePassValueItemCommand(PassValueViewModel owner) : base(owner)
        {
        }

        public override void Execute(object parameter)
        {
            // DeleteItem takes no argument, so the view model, not the command parameter, decides
            // which item goes.
            Owner.DeleteItem();
        }
    }
}
