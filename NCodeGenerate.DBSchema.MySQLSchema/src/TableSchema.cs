namespace NCodeGenerate.DBSchema
{
    /// <summary>
    /// A table of a DatabaseSchema, known by its name.
    /// </summary>
    public class TableSchema
    {
        private string _Name;

        public TableSchema(string name)
        {
            _Name = name;
        }

        public string Name
        {
            get { return _Name; }
        }

        public override string ToString()
        {
            return _Name;
        }
    }
}
