// Stand-in for SQL Server, not the real product: dotnet run --project stubs/SqlServer -- <port> <script>...
// Loads the scripts into one SQLite catalog and serves it to System.Data.SqlClient on 127.0.0.1:<port>.
using SqlServerStandIn;

using var server = new StandInServer(int.Parse(args[0]), args.Skip(1).ToArray());
Console.WriteLine($"Stand-in SQL Server listening on 127.0.0.1:{server.Port}");
Thread.Sleep(Timeout.Infinite);
