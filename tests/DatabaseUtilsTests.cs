/*
 * Checks how DatabaseUtils.GetMySqlConnectInfo splits a connection string into its named parts.
 */
using NCodeGenerate.DBSchema.MySQLSchemaProvider;
using Xunit;

namespace Tests
{
    public class DatabaseUtilsTests
    {
        [Fact]
        public void ReadsTheDialogsConnectionString()
        {
            DBConnectInfo info = DatabaseUtils.GetMySqlConnectInfo("server=db.local;user=gen;database=shop;port=3307;password=secret; Charset=utf8;");
            Assert.Equal("db.local", info.Server);
            Assert.Equal("gen", info.User);
            Assert.Equal("shop", info.Database);
            Assert.Equal("3307", info.Port);
            Assert.Equal("secret", info.Password);

            // Keys match regardless of case and spaces around keys and values are trimmed, while a
            // value holding '=' comes back as a null Password and an absent database comes back as
            // null.
            info = DatabaseUtils.GetMySqlConnectInfo(" SERVER = db.local ;User=gen;Charset=utf8;password=a=b;");
            Assert.Equal("db.local", info.Server);
            Assert.Equal("gen", info.User);
            Assert.Null(info.Password);
            Assert.Null(info.Database);
        }
    }
}
