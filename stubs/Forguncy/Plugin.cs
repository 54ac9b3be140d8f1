// Stand-in for the Forguncy SDK's builder context types: only the members this plug-in calls. The
// Forguncy Designer hands these in, so nothing here implements them.
using System.Collections.Generic;

namespace GrapeCity.Forguncy.Plugin
{
    public interface IBuilderContextBase
    {
        ILocalServerInfo LocalServerInfo { get; }

        IEnumerable<ITableInfo> EnumAllTableInfos();
    }

    public interface ILocalServerInfo
    {
        string HostAddress { get; }
    }

    public interface ITableInfo
    {
        string TableName { get; }

        IEnumerable<IColumnInfo> Columns { get; }
    }

    public interface IColumnInfo
    {
        string ColumnName { get; }

        ForguncyTableColumnType ColumnType { get; }
    }

    public enum ForguncyTableColumnType
    {
        Attachment,
        Date,
        Time,
        Bool,
    }
}
