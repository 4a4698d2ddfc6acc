/*
 * Turns a semicolon-separated key=value connection string into a DBConnectInfo with five string
 * fields: server, user, database, password and port. Keys are trimmed and compared
 * case-insensitively, and unrecognised keys are ignored.
 */
using System;

namespace NCodeGenerate.DBSchema.MySQLSchemaProvider
{
    /// <summary>
    /// Holds connection parts as plain strings. Port is kept as text and is not checked to be
    /// numeric.
    /// </summary>
    public class DBConnectInfo
    {
        public DBConnectInfo()
        {
        }

        private string _server;

        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        private string _user;

        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        private string _database;

        public string Database
        {
            get { return _database; }
            set { _database = value; }
        }

        private string _password;

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        private string _port;

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }
    }

    public class DatabaseUtils
    {
        /// <summary>
        /// 获取MySql数据库的连接对像
        /// </summary>
        public static DBConnectInfo GetMySqlConnectInfo(string connectstring)
        {
            DBConnectInfo info = new DBConnectInfo();

            // A trailing semicolon leaves an empty last segment. Splitting that segment on '='
            // gives one part, so it is skipped below.
            string[] infos = connectstring.Split(';');

            foreach (string val in infos)
            {
                string[] vinfo = val.Split('=');
                // Segments without exactly one '=' are dropped. A value containing '=', such as
                // "password=a=b", splits into three parts, so that field stays null.
                if (vinfo.Length != 2) continue;

                // Upper-casing lets "Server" and "SERVER" both match. If a key repeats, the later
                // value overwrites the earlier one.
                switch (vinfo[0].Trim().ToUpper())
                {
                    case "SERVER":
                        info.Server = vinfo[1].Trim();
                        break;
                    case "USER":
                        info.User = vinfo[1].Trim();
                        break;
                    case "DATABASE":
                        info.Database = vinfo[1].Trim();
                        break;
                    case "PASSWORD":
                        info.Password = vinfo[1].Trim();
                        break;
                    case "PORT":
                        info.Port = vinfo[1].Trim();
                        break;
                    // Other keys, such as Charset, are read but not stored.
                    default:
                        break;
                }
            }

            // For "server=h;user=u", Server is "h", User is "u" and the other fields remain null.
            return info;
        }
    }
}
