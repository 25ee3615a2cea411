using System;
using System.Data;
using System.Data.Common;

namespace JalteRel.Data
{
    /// <summary>
    /// Represents the basic functionality of a Generic Database class.  Exposes all methods provided by <see cref="System.Data.Common.DbCommand" />.
    /// </summary>
    public abstract class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory dbProviderFactory;

        /// <summary>
        /// Copied into every command by CreateCommand; changing it later does not affect commands
        /// already created.
        /// </summary>
        protected int commandTimeout = 30;
        /// <summary>
        /// While non-null, every command runs on this transaction's connection instead of opening a
        /// new one.
        /// </summary>
        protected DbTransaction dbTransaction = null;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            // Empty is rejected together with null because the provider connection would otherwise
            // fail only when opened.
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentException("connectionString");

            if (dbProviderFactory == null)
                throw new ArgumentNullException("dbProviderFactory");

            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory;
        }

        #region Non-virtual methods

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        public string ConnectionString
        {
            get { return this.connectionString; }
        }

        /// <summary>
        /// Gets the <see cref="DbProviderFactory"/> object associated with the <see cref="Database"/>.
        /// </summary>
        /// <value>The DB provider factory.</value>
        public DbProviderFactory DbProviderFactory
        {
            get { return this.dbProviderFactory; }
        }

        /// <summary>
        /// Creates a new <see cref="DbConnection" />.
        /// </summary>
        /// <returns>A <see cref="DbConnection" /> object.</returns>
        public virtual DbConnection CreateConnection()
        {
            // The connection is returned closed; callers own opening and disposing it.
            var connection = this.dbProviderFactory.CreateConnection();
            connection.ConnectionString = this.ConnectionString;
            return connection;
        }

        /// <summary>
        /// Gets the new open connection.
        /// </summary>
        /// <returns>A <see cref="DbConnection" />.</returns>
        internal DbConnection GetNewOpenConnection()
        {
            DbConnection connection = null;

            // If Open throws, the half-built connection is closed before rethrowing so it is not
            // leaked.
            try
            {
                connection = this.CreateConnection();
                connection.Open();
            }
            catch (Exception ex)
            {
                if (connection != null) connection.Close();
                // Rethrowing with "throw ex" resets the stack trace to this line.
                throw ex;
            }

            return connection;
        }

        /// <summary>
        /// Gets an open connection for the <see cref="Database"/>.
        /// </summary>
        /// <returns></returns>
        protected ConnectionWrapper GetOpenConnection()
        {
            return this.GetOpenConnection(true);
        }

        /// <summary>
        /// Gets an open connection for the database.
        /// </summary>
        /// <param name="disposeInnerConnection">if set to <c>true</c> dispose inner connection.</param>
        /// <returns>A ConnectionWrapper object.</returns>
        protected ConnectionWrapper GetOpenConnection(bool disposeInnerConnection)
        {
            // Inside a transaction the shared connection is wrapped with dispose disabled, so a
            // using block cannot close the transaction's connection.
            if (this.dbTransaction != null)
                return new ConnectionWrapper(this.dbTransaction.Connection, false);
            else
                return new ConnectionWrapper(GetNewOpenConnection(), disposeInnerConnection);
        }

        /// <summary>
        /// Gets or sets the time to wait for the command to execute.
        /// </summary>
        /// <value>
        /// The time to wait for the command to execute. The default is 30 seconds.
        /// </value>
        public int CommandTimeout
        {
            get { return this.commandTimeout; }
            set { this.commandTimeout = value; }
        }

        /// <summary>
        /// Creates the command.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        /// <param name="commandText">The command text.</param>
        /// <returns></returns>
        public DbCommand CreateCommand(CommandType commandType, string commandText)
        {
            var command = this.dbProviderFactory.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            // The timeout is in seconds; 30 unless CommandTimeout was changed before this call.
            command.CommandTimeout = this.commandTimeout;
            return command;
        }

        /// <summary>
        /// Creates the command.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        /// <param name="commandText">The command text.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public DbCommand CreateCommand(CommandType commandType, string commandText, DbParameter[] parameters)
        {
            var command = this.CreateCommand(commandType, commandText);

            // A null array means no parameters; null elements inside the array are passed to
            // Parameters.Add.
            if (parameters != null) {
                for (var i = 0; i < parameters.Length; i++)
                    command.Parameters.Add(parameters[i]);
            }

            return command;
        }
        #endregion

        #region Virtual methods

        public virtual string BuildParameterName(string name)
        {
            // default is the same as name passed in
            return name;
        }

        /// <summary>
        /// Creates an empty <see cref="DbParameter" /> object.
        /// </summary>
        /// <returns>A <see cref="DbParameter" /> object.</returns>
        public virtual DbParameter CreateParameter()
        {
            var param = this.dbProviderFactory.CreateParameter();
            return param;
        }

        public virtual DbParameter CreateParameter(string name)
        {
            var param = this.dbProviderFactory.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            return param;
        }

        /// <summary>
        /// Creates a new <see cref="System.Data.Common.DbParameter" /> with a name and value.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="value">The parameter value.</param>
        /// <returns>A <see cref="System.Data.Common.DbParameter" /> object.</returns>
        public virtual DbParameter CreateParameter(string name, object value)
        {
            var param = this.dbProviderFactory.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            // Null becomes DBNull.Value so the parameter is sent as SQL NULL rather than treated
            // as having no value.
            param.Value = value ?? DBNull.Value;
            return param;
        }

        /// <summary>
        /// Creates a new <see cref="System.Data.Common.DbParameter" /> with a name and <see cref="System.Data.DbType" />.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="dbType">The <see cref="System.Data.DbType" /> of the parameter.</param>
        /// <returns>A <see cref="System.Data.Common.DbParameter" /> object.</returns>
        public virtual DbParameter CreateParameter(string name, DbType dbType)
        {
            var param = this.dbProviderFactory.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.DbType = dbType;
            return param;
        }

        /// <summary>
        /// Creates a new <see cref="System.Data.Common.DbParameter" /> with a name,<see cref="System.Data.DbType" />, and value.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="dbType">The <see cref="System.Data.DbType" /> of the parameter.</param>
        /// <param name="value">The parameter value.</param>
        /// <returns>A <see cref="System.Data.Common.DbParameter" /> object.</returns>
        public virtual DbParameter CreateParameter(string name, DbType dbType, object value)
        {
            var param = this.dbProviderFactory.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.DbType = dbType;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        /// <summary>
        /// Creates a new <see cref="System.Data.Common.DbParameter" /> with a name,<see cref="System.Data.DbType" />, size and value.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="dbType">The <see cref="System.Data.DbType" /> of the parameter.</param>
        /// <param name="size">Size</param>
        /// <param name="value">The parameter value.</param>
        /// <returns>A <see cref="System.Data.Common.DbParameter" /> object.</returns>
        public virtual DbParameter CreateParameter(string name, DbType dbType, int size, object value)
        {
            var param = this.dbProviderFactory.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.DbType = dbType;
            param.Size = size;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        /// <summary>
        /// Creates a new <see cref="System.Data.Common.DbParameter" /> with a name,<see cref="System.Data.DbType" />, and value.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="dbType">The <see cref="System.Data.DbType" /> of the parameter.</param>
        /// <param name="direction">Direction</param>
        /// <param name="value">The parameter value.</param>
        /// <returns>A <see cref="System.Data.Common.DbParameter" /> object.</returns>
        public virtual DbParameter CreateParameter(string name, DbType dbType, ParameterDirection direction, object value)
        {
            var param = this.dbProviderFactory.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.DbType = dbType;
            param.Direction = direction;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        /// <summary>
        /// Creates a new <see cref="System.Data.Common.DbParameter" /> with a name,<see cref="System.Data.DbType" />, and value.
        /// </summary>
        /// <param name="name">The parameter name.</param>
        /// <param name="dbType">The <see cref="System.Data.DbType" /> of the parameter.</param>
        /// <param name="size">Size.</param>
        /// <param name="direction">Direction</param>
        /// <param name="value">The parameter value.</param>
        /// <returns>A <see cref="System.Data.Common.DbParameter" /> object.</returns>
        public virtual DbParameter CreateParameter(string name, DbType dbType, int size, ParameterDirection direction, object value)
        {
            var param = dbProviderFactory.CreateParameter();
            param.ParameterName = this.BuildParameterName(name);
            param.DbType = dbType;
            param.Size = size;
            param.Direction = direction;
            param.Value = value ?? DBNull.Value;
            return param;
        }

        /// <summary>
        /// Begins the transaction.
        /// </summary>
        public virtual void BeginTransaction()
        {
            // The first call opens a dedicated connection that lives until commit or rollback; it
            // is closed by those methods.
            if (this.dbTransaction == null)
                this.dbTransaction = GetNewOpenConnection().BeginTransaction();
            else throw new InvalidOperationException("A transaction is already active.");
        }

        /// <summary>
        /// Begins the transaction.
        /// </summary>
        /// <param name="isolationLevel">The isolation level.</param>
        public virtual void BeginTransaction(IsolationLevel isolationLevel)
        {
            if (this.dbTransaction == null)
                this.dbTransaction = GetNewOpenConnection().BeginTransaction(isolationLevel);
            else throw new InvalidOperationException("A transaction is already active.");
        }

        /// <summary>
        /// Commits the transaction.
        /// </summary>
        public virtual void CommitTransaction()
        {
            if (this.dbTransaction != null)
            {
                // Commit, then dispose, then clear the field and close the connection, so later
                // commands again get their own connections.
                var connection = this.dbTransaction.Connection;
                this.dbTransaction.Commit();
                this.dbTransaction.Dispose();
                this.dbTransaction = null;
                connection.Dispose();
            }
        }

        /// <summary>
        /// Rollbacks the transaction.
        /// </summary>
        public virtual void RollbackTransaction()
        {
            if (this.dbTransaction != null)
            {
                var connection = this.dbTransaction.Connection;
                this.dbTransaction.Rollback();
                this.dbTransaction.Dispose();
                this.dbTransaction = null;
                connection.Dispose();
            }
        }
        /// <summary>
        /// Executes the DataSet.
        /// </summary>
        /// <param name="command">Database command object.</param>
        /// <param name="tableNames">Names to be used for the tables in the DataSet</param>
        /// <returns></returns>
        private DataSet DoExecuteDataSet(DbCommand command,
            string[] tableNames)
        {
            var ds = new DataSet();

            // At least one non-empty name is required; each name maps one result set in order.
            if (tableNames == null) throw new ArgumentNullException("tableNames");
            if (tableNames.Length == 0)
            {
                throw new ArgumentException("tableNames");
            }

            for (var i = 0; i < tableNames.Length; i++)
            {
                if (string.IsNullOrEmpty(tableNames[i]))
                    throw new ArgumentException("tableNames[" + i + "]");
            }

            using (var dataAdapter = GetDataAdapter()) {
                dataAdapter.SelectCommand = command;
                try
                {
                    // DataAdapter names result sets "Table", "Table1", "Table2"...; mapping them
                    // here gives e.g. names {"A","B"} -> tables "A" and "B".
                    var baseTableName = "Table";
                    for (var i = 0; i < tableNames.Length; i++)
                    {
                        var tableName = i == 0 ? baseTableName : baseTableName + i;
                        dataAdapter.TableMappings.Add(tableName,
                            tableNames[i]);
                    }

                    // Fill uses the already-open connection from the caller and leaves it open.
                    dataAdapter.Fill(ds);
                    return ds;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Executes a command and returns a <see cref="System.Data.DataSet" />.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="tableNames">The tableNames.</param>
        /// <returns>A <see cref="System.Data.DataSet" /> object.</returns>
        public virtual DataSet ExecuteDataSet(DbCommand command, string[] tableNames)
        {
            // The wrapper disposes a new connection at the end unless a transaction is active.
            using (var connectionWrapper = this.GetOpenConnection())
            {
                this.PrepareCommand(command, connectionWrapper.Connection);
                return this.DoExecuteDataSet(command, tableNames);
            }
        }

        /// <summary>
        /// Executes a command and returns a <see cref="System.Data.DataSet" />.
        /// </summary>
        /// <param name="commandType">The command type.</param>
        /// <param name="commandText">The command text.</param>
        /// <returns>A <see cref="System.Data.DataSet" /> object.</returns>
        public virtual DataSet ExecuteDataSet(CommandType commandType, string commandText, string[] tableNames)
        {
            // The command created here is disposed after the result is filled, which is safe
            // because DataSet holds no reference to it.
            using (var command = this.CreateCommand(commandType, commandText))
            {
                return this.ExecuteDataSet(command, tableNames);
            }
        }

        /// <summary>
        /// Executes a <see cref="System.Data.DataTable"/>.
        /// </summary>
        /// <param name="command">Database command object.</param>
        /// <param name="tableName">The tableNames.</param>
        /// <returns></returns>
        private DataTable DoExecuteDataTable(DbCommand command,
            string tableName)
        {
            var dataTable = new DataTable();
            // Null is rejected, but an empty name is accepted and applied as is.
            if (tableName == null) throw new ArgumentNullException("tableName");

            using (var dataAdapter = GetDataAdapter()) {
                dataAdapter.SelectCommand = command;
                try
                {
                    dataAdapter.Fill(dataTable);
                    // The name is set after Fill, so it replaces whatever name Fill assigned.
                    dataTable.TableName = tableName;
                    return dataTable;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Executes a command and returns a <see cref="System.Data.DataTable" />.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <param name="tableName">The tableNames.</param>
        /// <returns>A <see cref="System.Data.DataTable" /> object.</returns>
        public virtual DataTable ExecuteDataTable(DbCommand command, string tableName)
        {
            using (var connectionWrapper = this.GetOpenConnection())
            {
                this.PrepareCommand(command, connectionWrapper.Connection);
                return this.DoExecuteDataTable(command, tableName);
            }
        }

        /// <summary>
        /// Executes a command and returns a <see cref="System.Data.DataTable" />.
        /// </summary>
        /// <param name="commandType">The command type.</param>
        /// <param name="commandText">The command text.</param>
        /// <param name="tableName">The tableNames.</param>
        /// <returns>A <see cref="System.Data.DataTable" /> object.</returns>
        public virtual DataTable ExecuteDataTable(CommandType commandType, string commandText, string tableName)
        {
            using (var command = this.CreateCommand(commandType, commandText))
            {
                return this.ExecuteDataTable(command, tableName);
            }
        }
        /// <summary>
        /// Executes a command and returns the number of rows affected.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <returns>Number of rows affected.</returns>
        public virtual int ExecuteCommand(DbCommand command)
        {
            using (var connectionWrapper = this.GetOpenConnection())
            {
                this.PrepareCommand(command, connectionWrapper.Connection);
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Executes a command and returns the number of rows affected.
        /// </summary>
        /// <param name="commandType">The command type.</param>
        /// <param name="commandText">The command text.</param>
        /// <returns>Number of rows affected.</returns>
        public virtual int ExecuteCommand(CommandType commandType, string commandText)
        {
            using (var command = this.CreateCommand(commandType, commandText))
            {
                return ExecuteCommand(command);
            }
        }

        /// <summary>
        /// Executes the <paramref name="command"/> and returns a <see cref="IDataReader"/>
        /// that does not close the connection upon <see cref="IDataReader.Close"/>.
        /// </summary>
        /// <remarks>
        /// The caller is responsible for closing the connection.
        /// </remarks>
        /// <param name="command"><see cref="DbCommand"/> to execute.</param>
        /// <param name="cmdBehavior"><see cref="CommandBehavior"/> behavior for the <paramref name="command"/>.</param>
        /// <returns>An open <see cref="DbDataReader"/>.</returns>
        private DbDataReader DoExecuteReader(DbCommand command,
            CommandBehavior cmdBehavior)
        {
            try
            {
                DbDataReader reader = command.ExecuteReader(cmdBehavior);
                return reader;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Executes a <see cref="System.Data.Common.DbCommand"/> and returns a <see cref="System.Data.Common.DbDataReader"/>.
        /// </summary>
        /// <param name="command">
        /// The <see cref="System.Data.Common.DbCommand"/> to execute.  The security for this command must already be set.
        /// </param>
        /// <param name="cmdBehavior"><see cref="CommandBehavior"/> behavior for the <paramref name="command"/>.</param>
        /// <returns>A <see cref="System.Data.Common.DbDataReader"/>.</returns>
        public virtual DbDataReader ExecuteReader(DbCommand command, CommandBehavior cmdBehavior)
        {
            // Dispose is disabled: the connection must stay open while the reader is read. Pass
            // CommandBehavior.CloseConnection so closing the reader also closes it.
            var connectionWrapper = this.GetOpenConnection(false);

            try
            {
                this.PrepareCommand(command, connectionWrapper.Connection);
                return this.DoExecuteReader(command, cmdBehavior);
            }
            catch (Exception ex)
            {
                // On failure the connection is closed here, unless it belongs to an active
                // transaction.
                if (this.dbTransaction == null)
                    connectionWrapper.Connection.Close();
                throw ex;
            }
        }

        /// <summary>
        /// Executes a <see cref="System.Data.Common.DbCommand"/> and returns a <see cref="System.Data.Common.DbDataReader"/>.
        /// </summary>
        /// <param name="commandType">Type of command.</param>
        /// <param name="commandText">Command.</param>
        /// <param name="cmdBehavior"><see cref="CommandBehavior"/> behavior for the <paramref name="commandText"/>.</param>
        /// <returns>A <see cref="System.Data.Common.DbDataReader"/>.</returns>
        public DbDataReader ExecuteReader(CommandType commandType, string commandText, CommandBehavior cmdBehavior)
        {
            // Disposing the command while the returned reader is still open is relied on not to
            // close that reader.
            using (var command = this.CreateCommand(commandType, commandText))
            {
                return this.ExecuteReader(command, cmdBehavior);
            }
        }
        /// <summary>
        /// Executes the query, and returns the first column of the first row in the resultset returned by the query. Extra columns or rows are ignored.
        /// </summary>
        /// <param name="command">The <see cref="System.Data.Common.DbCommand"/> to execute.  The query must return a single value.</param>
        /// <returns>An object representing the value of the first column of the first row in the query results.</returns>
        public virtual object ExecuteScalar(DbCommand command)
        {
            // Checked before opening so a null command does not cost a connection.
            if (command == null) throw new ArgumentNullException("command");

            using (var connectionWrapper = this.GetOpenConnection())
            {
                this.PrepareCommand(command, connectionWrapper.Connection);
                // Returns null for an empty result set and DBNull.Value when the first column is
                // SQL NULL.
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Executes the query, and returns the first column of the first row in the resultset returned by the query. Extra columns or rows are ignored.
        /// </summary>
        /// <param name="commandType">Type of command.</param>
        /// <param name="commandText">Command.</param>
        /// <returns>An object representing the value of the first column of the first row in the query results.</returns>
        public virtual object ExecuteScalar(CommandType commandType, string commandText)
        {
            using (var command = this.CreateCommand(commandType, commandText))
            {
                return ExecuteScalar(command);
            }
        }

        #endregion

        #region Private methods
        private DbDataAdapter GetDataAdapter()
        {
            return this.dbProviderFactory.CreateDataAdapter();
        }

        #endregion

        #region Protected methods

        protected void PrepareCommand(DbCommand command, DbConnection connection)
        {
            if (command == null) throw new ArgumentNullException("command");
            if (connection == null) throw new ArgumentNullException("connection");

            // Assigning the connection every time lets one command object be reused across calls.
            command.Connection = connection;

            // if we have a transaction, assign it
            if (this.dbTransaction != null)
                command.Transaction = this.dbTransaction;
        }

        /// <summary>
        /// Wraps DbConnection so we don't always dispose it
        /// </summary>
        protected class ConnectionWrapper : IDisposable
        {
            private readonly DbConnection connection;
            private readonly bool disposeConnection;

            public ConnectionWrapper(DbConnection connection, bool disposeConnection)
            {
                this.connection = connection;
                this.disposeConnection = disposeConnection;
            }

            public DbConnection Connection
            {
                get { return this.connection; }
            }

            public void Dispose()
            {
                // Transaction-owned connections are created with false and are closed only by the
                // transaction code.
                if (this.disposeConnection)
                    this.connection.Dispose();
            }
        }
        #endregion
    }
}
