/*
 * Runs SQL Server commands, from a connection string or from an open transaction, and returns a
 * DataSet, a scalar, a row count or a reader. Every call builds its command through
 * PrepareCommand. The overloads that take a procedure name and plain values first ask the server
 * for that procedure's parameters through ProcedureParameters, then fill them by position.
 * Connection-string overloads open and dispose their own connection per call, except
 * ExecuteReader, whose connection lives until the returned reader is closed. The transaction
 * overloads use the transaction's connection and leave it open.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace GmisData
{
	/// <summary>
	/// SQL Server 数据访问
	/// </summary>
	public class SqlData
	{
		/// <summary>
		/// Null entries in the array are skipped. An input parameter with a null Value is given
		/// DBNull, because ADO.NET sends no value for a null Value and the server then reports a
		/// missing parameter.
		/// </summary>
		private static SqlCommand PrepareCommand(SqlConnection conn, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand cmd = new SqlCommand(commandText, conn);
			cmd.CommandType = commandType;
			if (commandParameters != null)
			{
				foreach (SqlParameter p in commandParameters)
				{
					if (p == null) continue;
					if (p.Direction == ParameterDirection.Input && p.Value == null) p.Value = DBNull.Value;
					cmd.Parameters.Add(p);
				}
			}
			return cmd;
		}

		/// <summary>
		/// 按存储过程的参数顺序依次赋值(参数由 SqlCommandBuilder.DeriveParameters 取得)
		/// </summary>
		private static SqlParameter[] ProcedureParameters(SqlConnection conn, string spName, object[] parameterValues)
		{
			SqlCommand cmd = new SqlCommand(spName, conn);
			cmd.CommandType = CommandType.StoredProcedure;
			// DeriveParameters asks the server for the procedure's parameter list over conn, so
			// conn must already be open, as every caller ensures.
			SqlCommandBuilder.DeriveParameters(cmd);
			// The first derived parameter is the return value. Dropping it makes
			// parameterValues[0] fill the procedure's first declared parameter.
			cmd.Parameters.RemoveAt(0);
			SqlParameter[] ps = new SqlParameter[cmd.Parameters.Count];
			cmd.Parameters.CopyTo(ps, 0);
			// Detaches the copies from this command. A SqlParameter can belong to only one
			// collection, and PrepareCommand adds them to a new command.
			cmd.Parameters.Clear();
			// Assigns values by position, and extra values are ignored. Example: for a procedure
			// with @a, @b and @c and the values {1}, @a gets 1 while @b and @c keep a null Value,
			// which PrepareCommand turns into DBNull for input parameters.
			for (int i = 0; i < ps.Length && parameterValues != null && i < parameterValues.Length; i++)
				ps[i].Value = parameterValues[i] == null ? DBNull.Value : parameterValues[i];
			return ps;
		}

		public static int ExecuteNonQuery(string connectionString, string spName, params object[] parameterValues)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				conn.Open();
				return PrepareCommand(conn, CommandType.StoredProcedure, spName, ProcedureParameters(conn, spName, parameterValues)).ExecuteNonQuery();
			}
		}

		public static DataSet ExecuteDataset(string connectionString, string spName, params object[] parameterValues)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				conn.Open();
				SqlCommand cmd = PrepareCommand(conn, CommandType.StoredProcedure, spName, ProcedureParameters(conn, spName, parameterValues));
				DataSet ds = new DataSet();
				new SqlDataAdapter(cmd).Fill(ds);
				cmd.Parameters.Clear();
				return ds;
			}
		}

		public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				conn.Open();
				SqlCommand cmd = PrepareCommand(conn, commandType, commandText, commandParameters);
				DataSet ds = new DataSet();
				new SqlDataAdapter(cmd).Fill(ds);
				// Clearing after Fill releases the caller's SqlParameter objects, so they can be
				// added to another command later.
				cmd.Parameters.Clear();
				return ds;
			}
		}

		public static object ExecuteScalar(string connectionString, string spName, params object[] parameterValues)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				conn.Open();
				return PrepareCommand(conn, CommandType.StoredProcedure, spName, ProcedureParameters(conn, spName, parameterValues)).ExecuteScalar();
			}
		}

		public static object ExecuteScalar(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				conn.Open();
				SqlCommand cmd = PrepareCommand(conn, commandType, commandText, commandParameters);
				object result = cmd.ExecuteScalar();
				cmd.Parameters.Clear();
				return result;
			}
		}

		/// <summary>
		/// 读取器关闭时连接随之关闭
		/// </summary>
		public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			// There is no using block here. CloseConnection ties the connection to the reader, so
			// the caller must close or dispose the returned reader to release it.
			SqlConnection conn = new SqlConnection(connectionString);
			conn.Open();
			SqlCommand cmd = PrepareCommand(conn, commandType, commandText, commandParameters);
			SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
			cmd.Parameters.Clear();
			return dr;
		}

		public static int ExecuteNonQuery(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			using (SqlConnection conn = new SqlConnection(connectionString))
			{
				conn.Open();
				SqlCommand cmd = PrepareCommand(conn, commandType, commandText, commandParameters);
				int result = cmd.ExecuteNonQuery();
				cmd.Parameters.Clear();
				return result;
			}
		}

		public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			// The transaction's connection must still be open. The command is enlisted explicitly
			// because SqlClient refuses to run a command on a connection with a pending
			// transaction unless the command's Transaction is set.
			SqlCommand cmd = PrepareCommand(transaction.Connection, commandType, commandText, commandParameters);
			cmd.Transaction = transaction;
			int result = cmd.ExecuteNonQuery();
			cmd.Parameters.Clear();
			return result;
		}

		public static object ExecuteScalar(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			SqlCommand cmd = PrepareCommand(transaction.Connection, commandType, commandText, commandParameters);
			cmd.Transaction = transaction;
			object result = cmd.ExecuteScalar();
			cmd.Parameters.Clear();
			return result;
		}

		public static DataSet ExecuteDataset(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		{
			SqlCommand cmd = PrepareCommand(transaction.Connection, commandType, commandText, commandParameters);
			cmd.Transaction = transaction;
			DataSet ds = new DataSet();
			new SqlDataAdapter(cmd).Fill(ds);
			cmd.Parameters.Clear();
			return ds;
		}
	}
}
