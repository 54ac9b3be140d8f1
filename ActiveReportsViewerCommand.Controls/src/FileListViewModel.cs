/*
 * Keeps an ordered list of report designer files and builds report data definitions from the
 * builder's tables. AddNewFile, RemoveFile and MoveFile edit the observable Files collection. The
 * three commands receive this instance so they can reach Files and DesignerFilesFolder.
 * DataSources, DataSets and ReportParameters are rebuilt from the editor context on every read.
 * The data source URLs and attachment fields are expressions that read the ForguncyBaseUrl
 * parameter, so the three are meant to be used together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GrapeCity.Forguncy.Plugin;

namespace ActiveReportsViewerCommand.Controls;

public class FileListViewModel
{
    public ActiveReportsEditorViewModel EditorViewModel { get; set; }

    public const string ForguncyDataSet_Suffix = "_DataSet";

    public const string ForguncyBaseUrlParameter = "ForguncyBaseUrl";

    public const string ForguncyBaseUrlParameter_FullName = "Parameters!ForguncyBaseUrl.Value";

    public const string ForguncyBaseUrlParameter_Suffix = "_FullPath";

    public const string ForguncyDateCalcField_Suffix = "_Date";

    public const string ForguncyTimeCalcField_Suffix = "_Time";

    public const string ForguncyBoolCalcField_Suffix = "_Bool";

    /// <summary>
    /// Each read queries the context again; when no table list comes back, the result is an empty
    /// array rather than null.
    /// </summary>
    public DataSource[] DataSources => GetDataSources()?.ToArray() ?? new DataSource[0];

    public DataSet[] DataSets => GetDataSets()?.ToArray() ?? new DataSet[0];

    /// <summary>
    /// The host address loses its trailing slashes and gets exactly one back, so expressions that
    /// append "OData/..." or "Upload/" to it have a single separator.
    /// </summary>
    public ReportParameter[] ReportParameters =>
        [
            new ReportParameter(ForguncyBaseUrlParameter, new[] { ((IBuilderContextBase)EditorViewModel.Context).LocalServerInfo.HostAddress.TrimEnd('/') + "/" })
        ];

    public ICommand GenerateCommand { get; set; }

    public ICommand OpenCommand { get; set; }

    public ICommand OpenResourceFolderCommand { get; set; }

    public ObservableCollection<FileViewModel> Files { get; set; } = new();

    /// <summary>
    /// Resolved from the context on each read, so it follows the current upload folder.
    /// </summary>
    public string DesignerFilesFolder => System.IO.Path.Combine(EditorViewModel.Context.ForguncyUploadFilesFolderPath, "ActiveReportsViewerCommand\\DesignerFiles");

    public FileListViewModel(ActiveReportsEditorViewModel editorViewModel)
    {
        EditorViewModel = editorViewModel;
        GenerateCommand = new GenerateDesignerFileCommand(this);
        OpenCommand = new OpenDesignerFileCommand(this);
        OpenResourceFolderCommand = new OpenResourceFolderCommand(this);
    }

    public void AddNewFile(string fileName, bool hasCreated)
    {
        // Only entries already marked HasCreated count as duplicates, so an uncreated entry with
        // the same name does not block the add.
        if (Files?.Any(v => v?.FileName == fileName && v.HasCreated) ?? false)
        {
            MessageBox.Show("文件列表中已有同名文件，请重新操作。", "提示");
            return;
        }

        Files.Add(new FileViewModel(this, fileName) { HasCreated = hasCreated });
        RefreshItemsMoveable();
    }

    /// <summary>
    /// Copies a file into the designer files folder as "&lt;Guid&gt;_name": the 37 characters that
    /// ShortDesignerFile drops again.
    /// </summary>
    public (bool, string) CopyToDesignerFilesFolder(string sourceFilePath, string name)
    {
        return FileHelper.CopyFileToPluginFolder(DesignerFilesFolder, sourceFilePath, Guid.NewGuid() + "_" + name);
    }

    public void RemoveFile(FileViewModel fileViewModel)
    {
        Files.Remove(fileViewModel);
        RefreshItemsMoveable();
    }

    /// <summary>
    /// Adding or removing changes which items sit at the ends of the list, so each entry raises a
    /// change notice for Moveable.
    /// </summary>
    private void RefreshItemsMoveable()
    {
        foreach (var file in Files)
        {
            file?.OnPropertyChanged(nameof(FileViewModel.Moveable));
        }
    }

    public void MoveFile(FileViewModel fileViewModel, bool isUp)
    {
        var index = Files.IndexOf(fileViewModel);
        var moveDirection = isUp ? -1 : 1;
        // Moves wrap around: with three files, moving index 0 up gives (0+3-1)%3 = 2, and moving
        // index 2 down gives (2+3+1)%3 = 0. Insert at 2 is still valid after Remove has shortened
        // the list to two items.
        var newIndex = (index + Files.Count + moveDirection) % Files.Count;
        Files.Remove(fileViewModel);
        Files.Insert(newIndex, fileViewModel);
    }

    private IEnumerable<DataSource> GetDataSources()
    {
        var tableInfos = ((IBuilderContextBase)EditorViewModel.Context).EnumAllTableInfos();
        return tableInfos?.Select(v =>
        {
            // Builds an expression, not a literal: for table T it is
            // ="jsondoc="+Parameters!ForguncyBaseUrl.Value+"OData/GetData/T", so the host is
            // filled in when the report runs.
            var url = "=\"jsondoc=\"+" + ForguncyBaseUrlParameter_FullName + "+\"OData/GetData/" + v.TableName + "\"";
            return DataSource.CreateFromJsonSource(v.TableName, url);
        });
    }

    private IEnumerable<DataSet> GetDataSets()
    {
        var tableInfos = ((IBuilderContextBase)EditorViewModel.Context).EnumAllTableInfos();
        return tableInfos?.Select(v =>
        {
            var dataSetName = v.TableName + ForguncyDataSet_Suffix;
            // Every column becomes a query field under its own name; the typed calc fields below
            // are added alongside it under suffixed names, not in its place.
            var queryFields = v.Columns.Select<IColumnInfo, Field>(c => new QueryField(c.ColumnName, c.ColumnName));
            var attachmentFields = v.Columns.Where(c => c.ColumnType == ForguncyTableColumnType.Attachment).Select(
                c =>
                {
                    // Attachment values are joined to the base URL under "Upload/" to give a full
                    // path.
                    return new CalcField(c.ColumnName + ForguncyBaseUrlParameter_Suffix,
                        "=" + ForguncyBaseUrlParameter_FullName + "+\"Upload/\"+Fields!" + c.ColumnName + ".Value");
                });
            var dateFields = v.Columns.Where(c => c.ColumnType == ForguncyTableColumnType.Date).Select(c =>
            {
                var newName = c.ColumnName + ForguncyDateCalcField_Suffix;
                // Date columns hold a day serial counted from 1899-12-30: the whole part is added
                // as days and the fraction times 86400 as seconds, so 45000.5 becomes 45000 days
                // plus 43200 seconds.
                var value =
                    "=DateAdd(\"s\",(Fields!" + c.ColumnName + ".Value-Floor(Fields!" + c.ColumnName + ".Value))*86400, DateAdd(\"d\",Floor(Fields!" + c.ColumnName + ".Value ),\"1899-12-30\"))";
                return new CalcField(newName, value);
            });
            var timeFields = v.Columns.Where(c => c.ColumnType == ForguncyTableColumnType.Time).Select(c =>
            {
                var newName = c.ColumnName + ForguncyTimeCalcField_Suffix;
                // Time columns hold a fraction of a day: 0.25 times 86400 is 21600 seconds, which
                // TimeValue reduces to 06:00.
                var value = "=TimeValue(DateAdd(\"s\",Fields!" + c.ColumnName + ".Value*86400,\"1899-12-30\"))";
                return new CalcField(newName, value);
            });
            var boolFields = v.Columns.Where(c => c.ColumnType == ForguncyTableColumnType.Bool).Select(c =>
            {
                var newName = c.ColumnName + ForguncyBoolCalcField_Suffix;
                // Only a stored value of 1 maps to TRUE; any other value gives FALSE.
                var value = "=IIF(Fields!" + c.ColumnName + ".Value=1,TRUE,FALSE)";
                return new CalcField(newName, value);
            });
            // Plain query fields come first, followed by the attachment, date, time and bool calc
            // fields in that order.
            var allFields = queryFields.Concat(attachmentFields).Concat(dateFields).Concat(timeFields)
                .Concat(boolFields).ToArray();
            return new DataSet(dataSetName, v.TableName, allFields);
        });
    }
}
