// Stand-in for TaldaVo.Data (the maker's data framework): runs the library's SQL Server statements
// on the connection it is given (here PostgreSQL, see stubs/sqlserver), preparing each statement first.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Threading;

namespace TaldaVo.Data
{
	/// <summary>Turns a statement written for SQL Server into one the stand-in server runs.</summary>
	internal static class Statement
	{
		/// <summary>"" where the UI culture is German, "_en" else.</summary>
		internal static string LanguageSuffix
		{
			get { return Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName == "de" ? "" : "_en"; }
		}

		/// <summary>A Guid's text is passed as a Guid.</summary>
		internal static object ParameterValue(object value)
		{
			Guid guid;
			if (value is string && Guid.TryParse((string)value, out guid)) return guid;
			return value ?? DBNull.Value;
		}

		internal static string Prepare(string sql)
		{
			sql = Regex.Replace(sql, @"\[([^\]]+)\]", "$1");
			sql = sql.Replace("%L%", LanguageSuffix);
			sql = Regex.Replace(sql, @"master\.dbo\.", "dbo.", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"@@servername", "current_setting('cluster_name')", RegexOptions.IgnoreCase);
			Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
			if (top.Success)
				sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
			return sql;
		}

		internal static void AddParameter(IDbCommand command, string name, object value)
		{
			IDbDataParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.Value = ParameterValue(value);
			command.Parameters.Add(parameter);
		}

		/// <summary>A command on the connection, inside the open transaction where it is that of the connection.</summary>
		internal static IDbCommand Create(IDbConnection connection, string sql, object id)
		{
			if (connection == null) throw new InvalidOperationException("meldavelDataTable.DefaultConnection is not set.");
			if (connection.State != ConnectionState.Open) connection.Open();
			IDbCommand command = connection.CreateCommand();
			if (meldavelDataTable.Transaction != null && meldavelDataTable.Transaction.Connection == connection)
				command.Transaction = meldavelDataTable.Transaction;
			sql = Prepare(sql);
			if (sql.Contains("%ID%"))
			{
				sql = sql.Replace("%ID%", "@id");
				AddParameter(command, "id", id);
			}
			command.CommandText = sql;
			return command;
		}

		internal static DataTable Load(IDbCommand command, string tableName, CommandBehavior behavior)
		{
			DataTable table = tableName == null ? new DataTable() : new DataTable(tableName);
			using (IDataReader reader = command.ExecuteReader(behavior))
				table.Load(reader);
			return table;
		}
	}

	/// <summary>Static access to the database over DefaultConnection.</summary>
	public static class meldavelDataTable
	{
		public static IDbConnection DefaultConnection { get; set; }

		/// <summary>The open transaction, or null.</summary>
		public static IDbTransaction Transaction { get; private set; }

		public static void BeginTransaction()
		{
			if (DefaultConnection.State != ConnectionState.Open) DefaultConnection.Open();
			Transaction = DefaultConnection.BeginTransaction();
		}

		public static void Commit()
		{
			IDbTransaction transaction = Transaction;
			Transaction = null;
			if (transaction != null) transaction.Commit();
		}

		public static void Rollback()
		{
			IDbTransaction transaction = Transaction;
			Transaction = null;
			if (transaction != null) transaction.Rollback();
		}

		/// <summary>The first column of the first row; null where there is no row.</summary>
		public static object ExecuteScalar(string sql)
		{
			return ExecuteScalar(sql, null);
		}

		public static object ExecuteScalar(string sql, object id)
		{
			using (IDbCommand command = Statement.Create(DefaultConnection, sql, id))
				return command.ExecuteScalar();
		}

		/// <summary>The rows, read at once, so that other statements may run while the reader is open.</summary>
		public static IDataReader GetDataReader(string sql, object id)
		{
			return GetDataTable(sql, id, null, DefaultConnection).CreateDataReader();
		}

		public static DataTable GetDataTable(string sql)
		{
			return GetDataTable(sql, null, null, DefaultConnection);
		}

		/// <summary>
		/// The second value is the id where the statement holds %ID%; else it is the table's name.
		/// </summary>
		public static DataTable GetDataTable(string sql, string idOrTableName)
		{
			if (sql.Contains("%ID%"))
				return GetDataTable(sql, idOrTableName, null, DefaultConnection);
			return GetDataTable(sql, null, idOrTableName, DefaultConnection);
		}

		public static DataTable GetDataTable(string sql, object id, string tableName, IDbConnection connection)
		{
			using (IDbCommand command = Statement.Create(connection ?? DefaultConnection, sql, id))
				return Statement.Load(command, tableName, CommandBehavior.Default);
		}

		/// <summary>Inserts one row; columns is a comma-separated list in the order of values.</summary>
		public static int Insert(string tableName, string columns, params object[] values)
		{
			string[] names = columns.Split(',');
			string[] placeholders = new string[names.Length];
			for (int i = 0; i < names.Length; i++) placeholders[i] = "@p" + i;
			using (IDbCommand command = Statement.Create(DefaultConnection, "INSERT INTO " + tableName + " (" + columns + ") VALUES (" + string.Join(",", placeholders) + ")", null))
			{
				for (int i = 0; i < names.Length; i++) Statement.AddParameter(command, "p" + i, values[i]);
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>Sets the columns to the values in the rows that where selects.</summary>
		public static int Update(string tableName, string[] columns, object[] values, string where)
		{
			string[] sets = new string[columns.Length];
			for (int i = 0; i < columns.Length; i++) sets[i] = columns[i] + "=@p" + i;
			using (IDbCommand command = Statement.Create(DefaultConnection, "UPDATE " + tableName + " SET " + string.Join(",", sets) + " WHERE " + where, null))
			{
				for (int i = 0; i < columns.Length; i++) Statement.AddParameter(command, "p" + i, values[i]);
				return command.ExecuteNonQuery();
			}
		}

		/// <summary>Deletes the row whose key column &lt;table&gt;_id is id; gives the number of rows deleted.</summary>
		public static int Delete(string tableName, object id)
		{
			using (IDbCommand command = Statement.Create(DefaultConnection, "DELETE FROM " + tableName + " WHERE " + tableName + "_id=%ID%", id))
				return command.ExecuteNonQuery();
		}
	}

	public static class meldavelValue
	{
		/// <summary>null, DBNull, blank text and Guid.Empty are empty.</summary>
		public static bool IsEmtpy(object value)
		{
			if (value == null || value == DBNull.Value) return true;
			if (value is string) return ((string)value).Trim().Length == 0;
			if (value is Guid) return (Guid)value == Guid.Empty;
			return false;
		}
	}

	public static class AnalysisFormat
	{
		/// <summary>"min - max"; where only one is above 0, "≤ max" or "≥ min". B with 4 decimals, the others with 3.</summary>
		public static string GetElementValueAsString(string element, decimal min, decimal max)
		{
			string format = element == "B" ? "f4" : "f3";
			if (min > 0 && max > 0) return min.ToString(format) + " - " + max.ToString(format);
			if (max > 0) return "≤ " + max.ToString(format);
			if (min > 0) return "≥ " + min.ToString(format);
			return string.Empty;
		}
	}

	/// <summary>The conditions of a command builder, joined with AND.</summary>
	public class meldavelWhere
	{
		private readonly List<string> _conditions = new List<string>();
		private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();

		public event EventHandler Cleared;

		/// <summary>The values of the conditions, by parameter name.</summary>
		public IDictionary<string, object> Parameters { get { return _parameters; } }

		public void Add(string condition)
		{
			_conditions.Add(condition);
		}

		private string NewParameter(object value)
		{
			string name = "w" + _parameters.Count;
			_parameters.Add(name, value);
			return "@" + name;
		}

		/// <summary>field equals the value.</summary>
		public void AddString(string field, string value)
		{
			_conditions.Add(field + "=" + NewParameter(Statement.ParameterValue(value)));
		}

		/// <summary>
		/// (f1 LIKE 'word%' OR f2 LIKE 'word%'): the trailing wildcard is the builder's. Compared
		/// without case, as SQL Server's default collation does.
		/// </summary>
		public void AddLike(string[] fields, string word)
		{
			string parameter = NewParameter(word + "%");
			string[] parts = new string[fields.Length];
			for (int i = 0; i < fields.Length; i++) parts[i] = "CAST(" + fields[i] + " AS text) ILIKE " + parameter;
			_conditions.Add("(" + string.Join(" OR ", parts) + ")");
		}

		public void Clear()
		{
			_conditions.Clear();
			_parameters.Clear();
			if (Cleared != null) Cleared(this, EventArgs.Empty);
		}

		/// <summary>" WHERE a AND b", or "" without conditions.</summary>
		public override string ToString()
		{
			return _conditions.Count == 0 ? string.Empty : " WHERE " + string.Join(" AND ", _conditions.ToArray());
		}
	}

	public class meldavelProviderFactory
	{
		private readonly IDbConnection _connection;
		internal meldavelProviderFactory(IDbConnection connection) { _connection = connection; }

		public IDbDataAdapter CreateDataAdapater()
		{
			return DbProviderFactories.GetFactory((DbConnection)_connection).CreateDataAdapter();
		}
	}

	/// <summary>Builds the select, insert, update and delete commands of one table (key &lt;table&gt;_id).</summary>
	public class meldavelCommandBuilder : IDisposable
	{
		private readonly meldavelWhere _where = new meldavelWhere();
		private readonly IDbConnection _connection;
		private string _selectText;

		public meldavelCommandBuilder() { }

		public meldavelCommandBuilder(string tableName) { TableName = tableName; }

		public meldavelCommandBuilder(IDbConnection connection, string tableName)
		{
			_connection = connection;
			TableName = tableName;
		}

		public IDbConnection Connection { get { return _connection ?? meldavelDataTable.DefaultConnection; } }
		public string TableName { get; set; }
		public string PrimaryKeyName { get { return TableName + "_id"; } }
		public meldavelWhere Where { get { return _where; } }
		public meldavelProviderFactory ProviderFactory { get { return new meldavelProviderFactory(Connection); } }

		/// <summary>The select statement; %WHERE% takes the conditions.</summary>
		public string SelectText
		{
			get { return _selectText ?? "SELECT * FROM " + TableName + " %WHERE%"; }
			set { _selectText = value; }
		}

		public IDbCommand SelectCommand
		{
			get
			{
				string sql = SelectText;
				sql = sql.Contains("%WHERE%") ? sql.Replace("%WHERE%", _where.ToString()) : sql + _where.ToString();
				IDbCommand command = Statement.Create(Connection, sql, null);
				foreach (KeyValuePair<string, object> parameter in _where.Parameters)
					Statement.AddParameter(command, parameter.Key, parameter.Value);
				return command;
			}
		}

		public DataTable GetDataTable()
		{
			using (IDbCommand command = SelectCommand)
				return Statement.Load(command, TableName, CommandBehavior.Default);
		}

		/// <summary>The select's columns without rows.</summary>
		public DataTable GetSchemaTable()
		{
			using (IDbCommand command = SelectCommand)
			{
				command.CommandText = "SELECT * FROM (" + command.CommandText + ") AS schema_only WHERE 1=0";
				return Statement.Load(command, TableName, CommandBehavior.Default);
			}
		}

		/// <summary>The table's columns that the select reads, so that the commands fit its DataTables.</summary>
		private List<string> TableColumns()
		{
			List<string> columns = new List<string>();
			DataTable selected = GetSchemaTable();
			using (IDbCommand command = Statement.Create(Connection, "SELECT * FROM " + TableName + " WHERE 1=0", null))
			using (IDataReader reader = command.ExecuteReader())
				for (int i = 0; i < reader.FieldCount; i++)
					if (selected.Columns.Contains(reader.GetName(i))) columns.Add(reader.GetName(i));
			return columns;
		}

		private void AddSourceParameter(IDbCommand command, string column, DataRowVersion version)
		{
			IDbDataParameter parameter = command.CreateParameter();
			parameter.ParameterName = (version == DataRowVersion.Original ? "o_" : "c_") + column;
			parameter.SourceColumn = column;
			parameter.SourceVersion = version;
			command.Parameters.Add(parameter);
		}

		public IDbCommand InsertCommand
		{
			get
			{
				List<string> columns = TableColumns();
				IDbCommand command = Statement.Create(Connection, "INSERT INTO " + TableName + " (" + string.Join(",", columns.ToArray()) + ") VALUES (@c_" + string.Join(",@c_", columns.ToArray()) + ")", null);
				foreach (string column in columns) AddSourceParameter(command, column, DataRowVersion.Current);
				return command;
			}
		}

		public IDbCommand UpdateCommand
		{
			get
			{
				List<string> columns = TableColumns();
				string[] sets = new string[columns.Count];
				for (int i = 0; i < columns.Count; i++) sets[i] = columns[i] + "=@c_" + columns[i];
				IDbCommand command = Statement.Create(Connection, "UPDATE " + TableName + " SET " + string.Join(",", sets) + " WHERE " + PrimaryKeyName + "=@o_" + PrimaryKeyName, null);
				foreach (string column in columns) AddSourceParameter(command, column, DataRowVersion.Current);
				AddSourceParameter(command, PrimaryKeyName, DataRowVersion.Original);
				return command;
			}
		}

		public IDbCommand DeleteCommand
		{
			get
			{
				IDbCommand command = Statement.Create(Connection, "DELETE FROM " + TableName + " WHERE " + PrimaryKeyName + "=@o_" + PrimaryKeyName, null);
				AddSourceParameter(command, PrimaryKeyName, DataRowVersion.Original);
				return command;
			}
		}

		/// <summary>Writes the table's added, changed and deleted rows; true when they were written.</summary>
		public bool UpdateDataTable(DataTable table)
		{
			IDbDataAdapter adapter = ProviderFactory.CreateDataAdapater();
			adapter.InsertCommand = InsertCommand;
			adapter.UpdateCommand = UpdateCommand;
			adapter.DeleteCommand = DeleteCommand;
			((DbDataAdapter)adapter).Update(table);
			return true;
		}

		public void Dispose() { }
	}
}
