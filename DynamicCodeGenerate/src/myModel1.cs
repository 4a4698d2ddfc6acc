/*
 * Holds the settings a code-generation run reads: a namespace, a table-name prefix string, a
 * source table, a database schema and an output folder. Each property is a plain get/set over its
 * own backing field, with no validation or link between them. Three properties carry editor
 * attributes, so a designer grid edits them through custom editors.
 */
using NCodeGenerate;
using NCodeGenerate.DBSchema;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DynamicCodeGenerate
{
    public class myModel1
    {
        /// <summary>
        /// String fields start as an empty string rather than null, while the two schema fields
        /// start null until assigned.
        /// </summary>
        private string _Namespace = string.Empty;
        private string _RemoveTablePrefix = string.Empty;
        private TableSchema _SourceTable;
        private DatabaseSchema _DataBase;
        private string _OutPutDir = string.Empty;

        public string Namespace
        {
            get
            {
                return _Namespace;
            }
            set
            {
                _Namespace = value;
            }
        }
        public string RemoveTablePrefix
        {
            get
            {
                return _RemoveTablePrefix;
            }
            set
            {
                _RemoveTablePrefix = value;
            }
        }
        /// <summary>
        /// EditorAttribute makes designers such as PropertyGrid use the named UITypeEditor type for
        /// this value instead of the default editor.
        /// </summary>
        [Editor(typeof(NCodeGenerateIDE.TableEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public TableSchema SourceTable
        {
            get
            {
                return _SourceTable;
            }
            set
            {
                _SourceTable = value;
            }
        }
        [Editor(typeof(NCodeGenerateIDE.DataBaseEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public DatabaseSchema DataBase
        {
            get
            {
                return _DataBase;
            }
            set
            {
                _DataBase = value;
            }
        }
        [Editor(typeof(NCodeGenerateIDE.FolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string OutPutDir
        {
            get
            {
                return _OutPutDir;
            }
            set
            {
                // Values are stored exactly as given, so null or an empty path can be assigned
                // here.
                _OutPutDir = value;
            }
        }
    }
}
