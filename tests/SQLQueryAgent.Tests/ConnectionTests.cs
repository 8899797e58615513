using SQLQueryAgent;
using Xunit;
using static SQLQueryAgent.Tests.TestUtil;

namespace SQLQueryAgent.Tests
{
    /// <summary>
    /// The failure paths of the login's test connection, for each database type.
    /// </summary>
    public class ConnectionTests
    {
        static string TryConnect(string server, string database, SQLConnection.DatabaseTypes type, string user, string password, bool trusted)
        {
            SQLConnection connection = new SQLConnection();
            string message = null;
            connection.ConnectionError += m => message = m;
            Assert.False(connection.TryConnectDB(server, database, type, user, password, trusted));
            return message;
        }

        [Fact]
        public void FailedTestConnectionsRaiseConnectionError()
        {
            Assert.Contains("Access denied", TryConnect(MySqlServer, "", SQLConnection.DatabaseTypes.MySQL, MySqlUser, "wrong", false));
            Assert.NotEmpty(TryConnect("127.0.0.1,1", "", SQLConnection.DatabaseTypes.MsSQL, "sa", "x", false));
            // The Access stand-in reports a missing file with an empty message.
            Assert.NotNull(TryConnect("", MdbFile + ".missing", SQLConnection.DatabaseTypes.Access, "", "", false));
        }

    }
}
