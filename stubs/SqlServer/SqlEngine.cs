// Stand-in for SQL Server, not the real product: runs the library's T-SQL on SQLite, translating only what that SQL needs.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>What one statement gave back: its columns and rows, or the number of rows it changed.</summary>
public sealed class StatementResult
{
    public List<(string Name, string Type)> Columns = new();
    public List<object[]> Rows = new();
    public int Count;
}

/// <summary>An error that SQL Server itself would raise, with its number.</summary>
public sealed class SqlServerError(int number, string message) : Exception(message)
{
    public int Number { get; } = number;
}

/// <summary>One catalog for every database the scripts and commands name (REPORTS.., PASSWORD..).</summary>
public sealed class SqlEngine : IDisposable
{
    const RegexOptions Ci = RegexOptions.IgnoreCase;
    readonly SqliteConnection _db = new("Data Source=:memory:");
    readonly Dictionary<string, (string[] Parameters, string Body)> _procedures = new(StringComparer.OrdinalIgnoreCase);

    public SqlEngine() => _db.Open();

    /// <summary>Runs a script as SQL Server's tools would: batches split at GO; CREATE PROCEDURE keeps the body by name.</summary>
    public void LoadScript(string script)
    {
        foreach (var batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | Ci))
        {
            var proc = Regex.Match(batch, @"^\s*CREATE\s+PROC(?:EDURE)?\s+(?:\w+\.\.)?(\w+)(.*?)\s+AS\s+(.*)$", RegexOptions.Singleline | Ci);
            if (proc.Success)
                _procedures[proc.Groups[1].Value] = (Regex.Matches(proc.Groups[2].Value, @"@\w+").Select(m => m.Value).ToArray(), proc.Groups[3].Value);
            else if (batch.Trim().Length > 0)
            {
                var sql = Regex.Replace(Translate(batch), @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+PRIMARY\s+KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", Ci);
                sql = Regex.Replace(sql, @"\bNVARCHAR\s*\(\s*(?:\d+|MAX)\s*\)", "NVARCHAR COLLATE NOCASE", Ci);
                using var cmd = new SqliteCommand(sql, _db);
                cmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>Runs a command as the client sent it; a bare or EXEC'd procedure name runs that procedure's body.</summary>
    public List<StatementResult> Execute(string text, IDictionary<string, object> parameters)
    {
        lock (_db)
        {
            var sql = Translate(text);
            var call = Regex.Match(sql, @"^\s*(?:EXEC(?:UTE)?\s+)?(\w+)((?:\s*,?\s*@\w+)*)\s*;?\s*$", Ci);
            if (call.Success && _procedures.TryGetValue(call.Groups[1].Value, out var proc))
            {
                var args = Regex.Matches(call.Groups[2].Value, @"@\w+").Select(m => Argument(parameters, m.Value));
                parameters = proc.Parameters.Zip(args).ToDictionary(p => p.First, p => p.Second);
                sql = Translate(proc.Body);
            }
            return sql.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(statement => Run(statement, parameters)).ToList();
        }
    }

    static object Argument(IDictionary<string, object> parameters, string name) =>
        parameters.TryGetValue(name, out var value) ? value : throw new SqlServerError(137, $"Must declare the scalar variable \"{name}\".");

    StatementResult Run(string sql, IDictionary<string, object> parameters)
    {
        using var cmd = new SqliteCommand(sql, _db);
        foreach (var p in parameters) cmd.Parameters.AddWithValue(p.Key, p.Value ?? DBNull.Value);
        using var reader = cmd.ExecuteReader();
        var result = new StatementResult();
        while (reader.Read())
        {
            if (result.Rows.Count == 0) Describe(reader, result);
            var row = new object[reader.FieldCount];
            reader.GetValues(row);
            result.Rows.Add(row);
        }
        if (result.Rows.Count == 0) Describe(reader, result);
        result.Count = reader.FieldCount > 0 ? result.Rows.Count : reader.RecordsAffected;
        return result;
    }

    static void Describe(SqliteDataReader reader, StatementResult result)
    {
        for (int i = 0; i < reader.FieldCount; i++) result.Columns.Add((reader.GetName(i), reader.GetDataTypeName(i)));
    }

    /// <summary>REPORTS..x -> x; INSERT … SELECT SCOPE_IDENTITY() -> two statements; '…' + x -> '…' || x; ISNULL -> IFNULL.</summary>
    static string Translate(string sql)
    {
        sql = Regex.Replace(sql, @"\b\w+\.\.(?=\w)", "");
        sql = Regex.Replace(sql, @"\bSELECT\s+SCOPE_IDENTITY\s*\(\s*\)", "; SELECT last_insert_rowid()", Ci);
        sql = Regex.Replace(sql, @"(?<=')\s*\+|\+\s*(?=')", " || ");
        return Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", Ci);
    }

    public static DateTime ToDateTime(object value) =>
        DateTime.Parse((string)value, CultureInfo.InvariantCulture);

    public void Dispose() => _db.Dispose();
}
