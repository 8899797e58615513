/*
 * Wraps one long-lived provider connection for running queries, plus short-lived connections that
 * list databases, list tables or test a login. CreateConnection picks SqlClient, the MySQL client
 * or ODBC from DatabaseTypes. Connect stores the type and the opened connection, and ExecQuery
 * later chooses its data adapter from that stored type, so Connect must run before queries.
 * GetDatabases and GetTables each hand a fresh connection to ReadList, which opens, reads and
 * disposes it, and both set Serverinfo as they go. Errors become events plus a false or null
 * result instead of exceptions.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace SQLQueryAgent
{
    /// <summary>
    /// Connection to an Access database file, a Microsoft SQL Server or a MySQL server. Failures
    /// are reported through ConnectionError and QueryError; the methods then return false or null.
    /// </summary>
    public class SQLConnection
    {
        /// <summary>
        /// The numeric values are fixed, so Access is the default of an unset DatabaseTypes field
        /// such as privDatabaseType.
        /// </summary>
        public enum DatabaseTypes
        {
            Access = 0,
            MsSQL = 1,
            MySQL = 2
        }

        public delegate void QueryErrorEvent(string Message);
        /// <summary>
        /// Raised with the exception message when ExecQuery or ReadList fails; with no subscriber
        /// the failure shows only as a null result.
        /// </summary>
        public event QueryErrorEvent QueryError;
        public delegate void ConnectionErrorEvent(string Message);
        /// <summary>
        /// Raised only by TryConnectDB; Connect reports failure through its return value alone.
        /// </summary>
        public event ConnectionErrorEvent ConnectionError;

        /// <summary>
        /// Set by Connect and used by ExecQuery and Disconnect; null until Connect has run.
        /// </summary>
        private DbConnection privConnection;
        private DatabaseTypes privDatabaseType;
        /// <summary>
        /// Starts empty and is overwritten by GetDatabases and GetTables before their query runs,
        /// so it changes even when the listing fails.
        /// </summary>
        private string privServerinfo = "";

        /// <summary>
        /// Text of the tree's root node: the server, for Access the database file.
        /// </summary>
        public string Serverinfo
        {
            get { return this.privServerinfo; }
        }

        /// <summary>
        /// Builds the provider's connection; for Access the database is the .mdb file.
        /// </summary>
        private DbConnection CreateConnection(string Server, string Database, DatabaseTypes Type, string User, string Password, bool Trusted)
        {
            // Types are tested in the order MsSQL, then MySQL; any other value, Access included,
            // falls through to the ODBC branch. Nothing is opened here, and the caller owns the
            // returned connection.
            if (Type == DatabaseTypes.MsSQL)
            {
                SqlConnectionStringBuilder mySqlBuilder = new SqlConnectionStringBuilder();
                mySqlBuilder.DataSource = Server;
                mySqlBuilder.InitialCatalog = Database;
                mySqlBuilder.IntegratedSecurity = Trusted;
                // With Trusted set, Windows authentication is used and User and Password are left
                // out.
                if (!Trusted)
                {
                    mySqlBuilder.UserID = User;
                    mySqlBuilder.Password = Password;
                }
                return new SqlConnection(mySqlBuilder.ConnectionString);
            }

            if (Type == DatabaseTypes.MySQL)
            {
                MySqlConnectionStringBuilder myMySqlBuilder = new MySqlConnectionStringBuilder();
                myMySqlBuilder.Server = Server;
                myMySqlBuilder.Database = Database;
                // The MySQL branch has no Windows authentication, so Trusted is ignored here.
                myMySqlBuilder.UserID = User;
                myMySqlBuilder.Password = Password;
                return new MySqlConnection(myMySqlBuilder.ConnectionString);
            }

            OdbcConnectionStringBuilder myOdbcBuilder = new OdbcConnectionStringBuilder();
            // For Access, Server is not used; the database file path goes into DBQ.
            myOdbcBuilder.Driver = "Microsoft Access Driver (*.mdb)";
            myOdbcBuilder["DBQ"] = Database;
            // Credentials are added only for a non-empty user, so a password given with an empty
            // user is dropped.
            if (!String.IsNullOrEmpty(User))
            {
                myOdbcBuilder["UID"] = User;
                myOdbcBuilder["PWD"] = Password;
            }
            return new OdbcConnection(myOdbcBuilder.ConnectionString);
        }

        /// <summary>
        /// Opens and closes a test connection.
        /// </summary>
        public bool TryConnectDB(string Server, string Database, DatabaseTypes Type, string User, string Password, bool Trusted)
        {
            try
            {
                // The using block closes and disposes the test connection right after Open
                // succeeds; an exception from building or opening it lands in the catch.
                using (DbConnection myConnection = this.CreateConnection(Server, Database, Type, User, Password, Trusted))
                    myConnection.Open();
                return true;
            }
            catch (Exception e)
            {
                if (ConnectionError != null)
                    ConnectionError(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Opens the connection that ExecQuery uses.
        /// </summary>
        public bool Connect(string Server, string Database, DatabaseTypes Type, string User, string Password, bool UseWindowsAuthentication)
        {
            try
            {
                // The type is stored before opening, so ExecQuery picks the adapter for this type
                // even if the open below fails.
                this.privDatabaseType = Type;
                this.privConnection = this.CreateConnection(Server, Database, Type, User, Password, UseWindowsAuthentication);
                this.privConnection.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Disconnect()
        {
            // The null check covers a call before any Connect. The field stays set after Close,
            // and a later ExecQuery's Fill opens and closes that connection itself, as a
            // DbDataAdapter does with a closed connection.
            if (this.privConnection != null)
                this.privConnection.Close();
        }

        /// <summary>
        /// Runs the SQL on the open connection; null on an error.
        /// </summary>
        public DataTable ExecQuery(string SQL)
        {
            DataTable myTable = new DataTable();
            DbDataAdapter myAdapter;

            // Before any Connect, privDatabaseType is Access, which gives the ODBC adapter.
            if (this.privDatabaseType == DatabaseTypes.MsSQL)
                myAdapter = new SqlDataAdapter();
            else if (this.privDatabaseType == DatabaseTypes.MySQL)
                myAdapter = new MySqlDataAdapter();
            else
                myAdapter = new OdbcDataAdapter();

            try
            {
                // If Connect never ran, privConnection is null and this throws inside the try, so
                // the caller gets QueryError and null rather than an exception.
                myAdapter.SelectCommand = this.privConnection.CreateCommand();
                myAdapter.SelectCommand.CommandText = SQL;
                // An empty result gives a table with no rows, which callers can tell apart from
                // the null returned on an error.
                myAdapter.Fill(myTable);
                return myTable;
            }
            catch (Exception e)
            {
                if (QueryError != null)
                    QueryError(e.Message);
                return null;
            }
        }

        /// <summary>
        /// Reads the first column of a query on its own connection; the parameter @db takes the
        /// database when one is given. Null on failure.
        /// </summary>
        private ArrayList ReadList(DbConnection myConnection, string SQL, string Database)
        {
            // An empty result returns this empty list, not null; null means the connection or
            // query failed.
            ArrayList myList = new ArrayList();
            DbCommand myCommand;
            DbParameter myParameter;

            try
            {
                // The using block disposes the connection that was passed in, so ReadList takes
                // ownership of it and callers must not reuse it.
                using (myConnection)
                {
                    myConnection.Open();
                    myCommand = myConnection.CreateCommand();
                    myCommand.CommandText = SQL;

                    // Only a non-null Database adds @db; GetTables passes null for Access, whose
                    // query has no parameter.
                    if (Database != null)
                    {
                        myParameter = myCommand.CreateParameter();
                        myParameter.ParameterName = "@db";
                        myParameter.Value = Database;
                        myCommand.Parameters.Add(myParameter);
                    }

                    using (DbDataReader myReader = myCommand.ExecuteReader())
                        while (myReader.Read())
                            myList.Add(myReader.GetValue(0).ToString());
                }
                return myList;
            }
            catch (Exception e)
            {
                if (QueryError != null)
                    QueryError(e.Message);
                return null;
            }
        }

        public ArrayList GetDatabases(string Server, DatabaseTypes Type, string User, string Password, bool Trusted)
        {
            // Set before the query, so the root text is the server even when listing fails.
            this.privServerinfo = Server;
            // Only MySQL uses SHOW DATABASES; every other type, Access included, gets the
            // sys.databases query. The empty database name leaves no database chosen.
            return this.ReadList(this.CreateConnection(Server, "", Type, User, Password, Trusted), Type == DatabaseTypes.MySQL ? "SHOW DATABASES" : "SELECT name FROM sys.databases ORDER BY name", null);
        }

        public ArrayList GetTables(string Server, string Database, DatabaseTypes Type, string User, string Password, bool Trusted)
        {
            DbConnection myConnection = this.CreateConnection(Server, Database, Type, User, Password, Trusted);

            // For Access, the tree's root shows the database file, and the tables come from the
            // MSysObjects system table filtered on its Type and Flags columns.
            if (Type == DatabaseTypes.Access)
            {
                this.privServerinfo = Database;
                return this.ReadList(myConnection, "SELECT Name FROM MSysObjects WHERE Type=1 AND Flags=0", null);
            }

            // MySQL files a database's tables under TABLE_SCHEMA, MS SQL under TABLE_CATALOG.
            this.privServerinfo = Server;
            // The database name is bound through @db rather than pasted into the SQL text; only
            // the filter column differs by type.
            return this.ReadList(myConnection, "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE " + (Type == DatabaseTypes.MySQL ? "TABLE_SCHEMA" : "TABLE_CATALOG") + " = @db ORDER BY TABLE_NAME", Database);
        }
    }
}
