/*
 * Plain classes that describe a report's data sources, data sets, fields and parameters.
 * FileHelper serializes their arrays with Json.NET into the designer template. The Xml attributes
 * control element and attribute names when these classes are used with XmlSerializer. Constructors
 * and property initializers fill in defaults, so callers set only names, connections and values.
 */
using System.Xml.Serialization;

namespace ActiveReportsViewerCommand.Controls
{
    public class Report
    {
        [XmlArray("DataSources")]
        public DataSource[] DataSources { get; set; }
        [XmlArray("DataSets")]
        public DataSet[] DataSets { get; set; }
    }

    public class DataSource
    {
        [XmlAttribute]
        public string Name { get; set; }
        public ConnectionProperties ConnectionProperties { get; set; }

        public bool Transaction { get; set; }

        /// <summary>
        /// Builds a JSON-provider source from a ready-made connect string. A null connect string
        /// becomes empty.
        /// </summary>
        public static DataSource CreateFromJsonSource(string name, string connectionString)
        {
            return new DataSource()
            {
                Name = name,
                ConnectionProperties = new ConnectionProperties()
                {
                    ConnectString = connectionString ?? "",
                    DataProvider = "JSON",
                }
            };
        }

        /// <summary>
        /// Builds the connect string from its two parts. For example, url "data.json" and
        /// schemaData "s" give "jsondoc=data.json;schemadata=s".
        /// </summary>
        public static DataSource CreateFromJsonSource(string name, string url, string schemaData)
        {
            return new DataSource()
            {
                Name = name,
                ConnectionProperties = new ConnectionProperties()
                {
                    ConnectString = "jsondoc=" + url + ";schemadata=" + schemaData,
                    DataProvider = "JSON",
                }
            };
        }
    }

    public class ConnectionProperties
    {
        public string ConnectString { get; set; }
        public string DataProvider { get; set; }
        public bool IntegratedSecurity { get; set; }
        public string Prompt { get; set; }
    }

    public class DataSet
    {
        [XmlAttribute]
        public string Name { get; set; }

        public string AccentSensitivity { get; set; } = "Auto";

        public string CaseSensitivity { get; set; } = "Auto";
        public string Collation { get; set; } = "";

        public string KanatypeSensitivity { get; set; } = "Auto";
        public string WidthSensitivity { get; set; } = "Auto";

        public Query Query { get; set; }

        /// <summary>
        /// Can hold QueryField and CalcField instances. Json.NET serializes each one by its runtime
        /// type, so DataField and Value are written too.
        /// </summary>
        public Field[] Fields { get; set; }

        public DataSet()
        {
        }

        public DataSet(string name, string dataSourceName, Field[] fields)
        {
            Name = name;
            Query = new Query(dataSourceName);
            Fields = fields;
        }
    }

    public class Field
    {
        public string Name { get; set; }
    }

    public class QueryField : Field
    {
        /// <summary>
        /// The source data field that this field reads its value from.
        /// </summary>
        public string DataField { get; set; }

        public QueryField(string name, string dataField)
        {
            Name = name;
            DataField = dataField;
        }
    }

    public class CalcField : Field
    {
        /// <summary>
        /// The value this field is calculated from, instead of reading a data field.
        /// </summary>
        public string Value { get; set; }

        public CalcField(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class Query
    {
        /// <summary>
        /// The default JSON path selects each element under the root of the document.
        /// </summary>
        public string CommandText { get; set; } = "$.[*]";

        public string CommandType { get; set; } = "Text";

        public string DataSourceName { get; set; }

        public int Timeout { get; set; }

        public Query()
        {
        }

        public Query(string dataSourceName)
        {
            DataSourceName = dataSourceName;
        }
    }

    /// <summary>
    /// Defaults to a hidden, nullable string parameter. The constructor supplies only its name and
    /// default values.
    /// </summary>
    public class ReportParameter
    {
        public string Name { get; set; }

        public string Type { get; set; } = "reportparameter";
        public string DataType { get; set; } = "String";
        public bool Nullable { get; set; } = true;

        public bool Hidden { get; set; } = true;

        public ParameterDefaultValue DefaultValue { get; set; }

        public ReportParameter(string name, object[] values)
        {
            Name = name;
            DefaultValue = new ParameterDefaultValue() { Values = values };
        }
    }

    public class ParameterDefaultValue
    {
        public object[] Values { get; set; }
    }
}
