// Stand-in for Microsoft SQL Server: the seam between the TDS front end (Tds*.cs) and the
// T-SQL engine that runs batches on SQLite (Engine*.cs). Not the real server.
using System;
using System.Collections.Generic;

namespace SqlServerStandIn
{
	/// <summary>SQL Server column/parameter types the stand-in sends and receives.</summary>
	public enum SqlType { Int, BigInt, SmallInt, TinyInt, Bit, Decimal, Float, Real, Money, DateTime, NVarChar, VarChar, NChar, Char, NText, Text, VarBinary, Image, UniqueIdentifier }

	public sealed class Column
	{
		public string Name;
		public SqlType Type;
		public int Length;      // characters for strings, bytes for binary; 0 = max/unknown
		public byte Precision;  // decimal
		public byte Scale;      // decimal
		public bool Nullable = true;
	}

	/// <summary>A parameter of an RPC call (sp_executesql or a procedure by name). Name with its '@'.
	/// Value is a CLR value (int, long, short, byte, bool, decimal, double, float, DateTime, string, byte[], Guid) or DBNull.Value.</summary>
	public sealed class SqlParam
	{
		public string Name;
		public object Value;
		public SqlType Type;
		public bool IsOutput;
	}

	/// <summary>Receives what a batch or a call produces, in order.</summary>
	public interface IResultSink
	{
		void ResultSet(Column[] columns, IEnumerable<object[]> rows); // rows are read before the next call
		void RowCount(long count);                                     // rows affected by insert/update/delete (and select count of a result set is sent by the front end)
		void Message(string text);                                     // PRINT, informational
		void ReturnStatus(int status);                                 // RETURN of a procedure
		void OutputParam(SqlParam param);                              // after a procedure: each output parameter with its value
	}

	/// <summary>An error that goes back to the client as a SQL Server error (ERROR token).</summary>
	public class TSqlException : Exception
	{
		public int Number;
		public byte Severity;
		public TSqlException(string message, int number = 50000, byte severity = 16) : base(message) { Number = number; Severity = severity; }
	}

	/// <summary>One client connection: its own temp tables, variables and transaction.</summary>
	public interface ISession : IDisposable
	{
		/// <summary>Runs a T-SQL batch; for sp_executesql the parameters are those declared in it.</summary>
		void ExecuteBatch(string sql, IList<SqlParam> parameters, IResultSink sink);
		/// <summary>Runs a stored procedure by name (from db/procedures) with its parameters.</summary>
		void ExecuteProcedure(string name, IList<SqlParam> parameters, IResultSink sink);
		void BeginTransaction();
		void CommitTransaction();
		void RollbackTransaction();
		bool InTransaction { get; }
	}

	public interface IEngine
	{
		ISession OpenSession(string database);
	}
}
