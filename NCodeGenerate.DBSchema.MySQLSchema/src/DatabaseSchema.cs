/*
 * Wraps a MySQL connection string: the table list is fetched from the server on every read of
 * Tables, and ToString shows the database name parsed from the string.
 */
using System.Collections.Generic;
using MySqlConnector;
using NCodeGenerate.DBSchema.MySQLSchemaProvider;

namespace NCodeGenerate.DBSchema
{
    /// <summary>
    /// A MySQL database, kept as the connection string that DataBaseEditorDialog builds.
    /// </summary>
    public class DatabaseSchema
    {
        /// <summary>
        /// Set only by the constructor, so choosing another database means building a new
        /// DatabaseSchema.
        /// </summary>
        private string _ConnectionString;

        public DatabaseSchema(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        public string ConnectionString
        {
            get { return _ConnectionString; }
        }

        /// <summary>
        /// Read from the server each time they are asked for.
        /// </summary>
        public List<TableSchema> Tables
        {
            get
            {
                List<TableSchema> tables = new List<TableSchema>();
                using (MySqlConnection conn = new MySqlConnection(_ConnectionString))
                {
                    // Each read opens and disposes its own connection, so every access costs a
                    // round trip and fails if the server cannot be reached.
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("SHOW TABLES", conn))
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // SHOW TABLES returns one row per table, with the name in the first
                            // column.
                            tables.Add(new TableSchema(reader.GetString(0)));
                        }
                    }
                }
                return tables;
            }
        }

        public override string ToString()
        {
            return DatabaseUtils.GetMySqlConnectInfo(_ConnectionString).Database;
        }
    }
}
