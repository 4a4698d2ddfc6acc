using System.ComponentModel;
using NCodeGenerate.DBSchema;
using NCodeGenerateIDE;
using System.Drawing.Design;

namespace DynamicCodeGenerate
{
	/// <summary>
	/// Settings edited in a property grid; the two schema fields start null,
	/// while the string fields start empty so consumers never see null until set to null.
	/// </summary>
	public class myModel
	{
		#region 預設_
		private string _Namespace = string.Empty;
		private string _RemoveTablePrefix =string.Empty;
        private TableSchema _SourceTable;
        private DatabaseSchema _DataBase;
        private string _OutPutDir = string.Empty;
		#endregion


		#region property
		public string Namespace{
			get{ return _Namespace; }
			set{ _Namespace = value; }
		}

		public string RemoveTablePrefix{
			get{ return _RemoveTablePrefix; }
			set{ _RemoveTablePrefix = value; }
		}

		[Editor(typeof(TableEditor), typeof(UITypeEditor))]
		public TableSchema SourceTable{
			get{ return _SourceTable; }
            set{ _SourceTable = value; }
        }

		[Editor(typeof(DataBaseEditor), typeof(UITypeEditor))]
		public DatabaseSchema DataBase{
			get{ return _DataBase; }
            set{ _DataBase = value; }
        }

		[Editor(typeof(FolderEditor), typeof(UITypeEditor))]
        public string OutPutDir
        {
			get{ return _OutPutDir; }
            set{ _OutPutDir = value; }
        }
		#endregion

		
	}


}
