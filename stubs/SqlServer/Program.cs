// Stand-in for Microsoft SQL Server: starts the engine and listens for TDS clients on 127.0.0.1.
// Settings: GMIS_SQL_PORT (14330), GMIS_SQL_DATA (run/gmis.db), GMIS_DB_DIR (db).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
	public static class Program
	{
		public static void Main()
		{
			int port = int.Parse(Environment.GetEnvironmentVariable("GMIS_SQL_PORT") ?? "14330");
			string data = Path.GetFullPath(Environment.GetEnvironmentVariable("GMIS_SQL_DATA") ?? "run/gmis.db");
			string schema = Environment.GetEnvironmentVariable("GMIS_DB_DIR") ?? "db";
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance); // code pages of varchar parameters
			Directory.CreateDirectory(Path.GetDirectoryName(data));
			IEngine engine = new Engine(data, schema);
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + port);
			int spid = 50;
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				client.NoDelay = true;
				var conn = new TdsConnection(client, engine, Interlocked.Increment(ref spid));
				new Thread(conn.Run) { IsBackground = true }.Start();
			}
		}
	}
}
