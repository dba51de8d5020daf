// Stand-in for SQL Server, not the real product: speaks enough TDS 7.4 over TCP on 127.0.0.1
// for System.Data.SqlClient to log in, send batches and parameterized commands, and read results.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>
/// Serves each TCP client on its own background thread, answering prelogin and login with canned
/// replies and running SQL batches and sp_executesql calls through the SqlEngine, whose rows it
/// encodes as TDS tokens.
/// </summary>
public sealed class StandInServer : IDisposable
{
    const int PacketSize = 4096;
    readonly SqlEngine _engine = new();
    readonly TcpListener _listener;

    /// <summary>Loads the scripts into one catalog and listens on 127.0.0.1:port (0 takes a free port).</summary>
    public StandInServer(int port, params string[] scriptPaths)
    {
        foreach (var path in scriptPaths) _engine.LoadScript(File.ReadAllText(path));
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        new Thread(Accept) { IsBackground = true }.Start();
    }

    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    public void Dispose()
    {
        _listener.Stop();
        _engine.Dispose();
    }

    void Accept()
    {
        try
        {
            while (true)
            {
                var client = _listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }
        catch (Exception) { } // stopped
    }

    void Serve(TcpClient client)
    {
        using (client)
        {
            var stream = client.GetStream();
            try
            {
                while (true)
                {
                    var (type, message) = Receive(stream);
                    Send(stream, type switch
                    {
                        0x12 => PreLogin(),
                        0x10 => Login(),
                        0x01 => Reply(Encoding.Unicode.GetString(message, BitConverter.ToInt32(message, 0), message.Length - BitConverter.ToInt32(message, 0)), new Dictionary<string, object>(), false),
                        0x03 => Rpc(message),
                        _ => Done(0xFD, 0x20, 0),
                    });
                }
            }
            catch (Exception) { } // the client went away, or the server stopped: the connection ends
        }
    }

    static (byte Type, byte[] Message) Receive(NetworkStream stream)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        do
        {
            stream.ReadExactly(header);
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 0x01) == 0);
        return (header[0], message.ToArray());
    }

    static void Send(NetworkStream stream, byte[] reply)
    {
        byte packetId = 1;
        for (int offset = 0; offset < reply.Length || offset == 0; offset += PacketSize - 8)
        {
            int size = Math.Min(PacketSize - 8, reply.Length - offset);
            bool last = offset + size >= reply.Length;
            var packet = new byte[size + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((size + 8) >> 8);
            packet[3] = (byte)(size + 8);
            packet[6] = packetId++;
            Array.Copy(reply, offset, packet, 8, size);
            stream.Write(packet);
            if (last) break;
        }
    }

    static byte[] PreLogin()
    {
        // VERSION, ENCRYPTION (0x02: not supported), INSTOPT, THREADID, MARS; then the terminator.
        var options = new (byte Token, byte[] Data)[] { (0, new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[4]), (4, new byte[] { 0 }) };
        var head = new MemoryStream();
        var data = new MemoryStream();
        int offset = options.Length * 5 + 1;
        foreach (var (token, bytes) in options)
        {
            head.Write(new[] { token, (byte)((offset + data.Length) >> 8), (byte)(offset + data.Length), (byte)(bytes.Length >> 8), (byte)bytes.Length });
            data.Write(bytes);
        }
        head.WriteByte(0xFF);
        head.Write(data.ToArray());
        return head.ToArray();
    }

    /// <summary>
    /// Any login is accepted without checking user or password, and REPORTS is always reported as
    /// the current database, unlike SQL Server, which authenticates and switches to the requested
    /// or default database.
    /// </summary>
    static byte[] Login()
    {
        var w = new BinaryWriter(new MemoryStream());
        EnvChange(w, 1, BVarChar("REPORTS"), BVarChar("master"));
        EnvChange(w, 7, new byte[] { 5, 0x09, 0x04, 0xD0, 0x00, 0x34 }, new byte[] { 0 });
        EnvChange(w, 4, BVarChar(PacketSize.ToString()), BVarChar(PacketSize.ToString()));
        var ack = new MemoryStream();
        ack.Write(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 });
        ack.Write(BVarChar("Stand-in SQL Server"));
        ack.Write(new byte[] { 15, 0, 0x07, 0xD0 });
        w.Write((byte)0xAD);
        w.Write((ushort)ack.Length);
        w.Write(ack.ToArray());
        w.Write(Done(0xFD, 0, 0));
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(1 + newValue.Length + oldValue.Length));
        w.Write(type);
        w.Write(newValue);
        w.Write(oldValue);
    }

    /// <summary>An RPC to sp_executesql: @stmt, @params, then the values of the command's parameters.</summary>
    byte[] Rpc(byte[] message)
    {
        var r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
        r.BaseStream.Position = r.ReadInt32();
        // Only RPCs by procedure ID are read, and the ID is not checked, so every call is taken as
        // sp_executesql; a call by name throws and ends the connection, where SQL Server runs that
        // procedure.
        if (r.ReadUInt16() == 0xFFFF) r.ReadUInt16(); else throw new NotSupportedException("RPC by procedure name");
        r.ReadUInt16();
        var values = new List<(string Name, object Value, bool Missing)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            var name = new string(r.ReadChars(r.ReadByte()));
            byte status = r.ReadByte();
            values.Add((name, ReadValue(r), (status & 0x02) != 0));
        }
        var missing = values.Skip(2).FirstOrDefault(v => v.Missing);
        if (missing.Name != null)
            return Error(new SqlServerError(8178, $"The parameterized query '({values[1].Value})' expects the parameter '{missing.Name}', which was not supplied."), true);
        var parameters = values.Skip(2).ToDictionary(v => v.Name, v => v.Value, StringComparer.OrdinalIgnoreCase);
        return Reply((string)values[0].Value, parameters, true);
    }

    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        if (type == 0xE7)
        {
            ushort max = r.ReadUInt16();
            r.ReadBytes(5);
            if (max != 0xFFFF)
            {
                ushort length = r.ReadUInt16();
                return length == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(length));
            }
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            var text = new MemoryStream();
            for (uint chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32()) text.Write(r.ReadBytes((int)chunk));
            return Encoding.Unicode.GetString(text.ToArray());
        }
        r.ReadByte();
        byte size = r.ReadByte();
        if (size == 0) return null;
        return (type, size) switch
        {
            (0x26, 4) => r.ReadInt32(),
            (0x68, 1) => r.ReadByte() != 0,
            (0x6F, 8) => new DateTime(1900, 1, 1).AddDays(r.ReadInt32()).AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0)),
            _ => throw new NotSupportedException($"parameter type 0x{type:X2}"),
        };
    }

    /// <summary>Each statement's columns, rows and DONE (DONEINPROC in an RPC, closed by DONEPROC); an ERROR for a failure.</summary>
    byte[] Reply(string sql, IDictionary<string, object> parameters, bool rpc)
    {
        List<StatementResult> results;
        try { results = _engine.Execute(sql, parameters); }
        catch (Exception ex) when (ex is SqliteException || ex is SqlServerError) { return Error(ex, rpc); }
        var w = new BinaryWriter(new MemoryStream());
        for (int i = 0; i < results.Count; i++)
        {
            var kinds = results[i].Columns.Select(c => Kind(c.Type)).ToArray();
            if (kinds.Length > 0)
            {
                w.Write((byte)0x81);
                w.Write((ushort)kinds.Length);
                for (int c = 0; c < kinds.Length; c++)
                {
                    w.Write(0u);
                    w.Write((ushort)0x0001);
                    w.Write(kinds[c] == 0xE7 ? new byte[] { 0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34 } : new[] { kinds[c], Size(kinds[c]) });
                    w.Write(BVarChar(results[i].Columns[c].Name));
                }
                foreach (var row in results[i].Rows)
                {
                    w.Write((byte)0xD1);
                    for (int c = 0; c < kinds.Length; c++) WriteValue(w, kinds[c], row[c]);
                }
            }
            bool last = !rpc && i == results.Count - 1;
            w.Write(Done(rpc ? (byte)0xFF : (byte)0xFD, (ushort)(0x10 | (last ? 0 : 0x01)), results[i].Count));
        }
        if (rpc) w.Write(Done(0xFE, 0, 0));
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static byte Kind(string declared)
    {
        var type = declared.ToUpperInvariant();
        // Types come from the name SQLite reports, so columns other than BIT, DATETIME or INT are
        // sent as NVARCHAR text, where SQL Server sends each column's own type.
        return type.Contains("BIT") ? (byte)0x68 : type.Contains("DATETIME") ? (byte)0x6F : type.Contains("INT") ? (byte)0x26 : (byte)0xE7;
    }

    static byte Size(byte kind) => kind switch { 0x68 => 1, 0x26 => 4, _ => 8 };

    static void WriteValue(BinaryWriter w, byte kind, object value)
    {
        if (value == null || value is DBNull)
        {
            if (kind == 0xE7) w.Write((ushort)0xFFFF); else w.Write((byte)0);
            return;
        }
        switch (kind)
        {
            case 0xE7:
                var text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
                w.Write((ushort)text.Length);
                w.Write(text);
                break;
            case 0x68: w.Write((byte)1); w.Write((byte)(Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0 ? 1 : 0)); break;
            case 0x26: w.Write((byte)4); w.Write(Convert.ToInt32(value, CultureInfo.InvariantCulture)); break;
            default:
                var time = SqlEngine.ToDateTime(value);
                w.Write((byte)8);
                w.Write((time.Date - new DateTime(1900, 1, 1)).Days);
                w.Write((uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 3 / 10));
                break;
        }
    }

    static byte[] Error(Exception ex, bool rpc)
    {
        var body = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        body.Write(ex is SqlServerError e ? e.Number : 50000);
        body.Write((byte)1);
        body.Write((byte)16);
        body.Write((ushort)ex.Message.Length);
        body.Write(Encoding.Unicode.GetBytes(ex.Message));
        body.Write(BVarChar("StandIn"));
        body.Write(BVarChar(""));
        body.Write(1);
        var token = ((MemoryStream)body.BaseStream).ToArray();
        var w = new BinaryWriter(new MemoryStream());
        w.Write((byte)0xAA);
        w.Write((ushort)token.Length);
        w.Write(token);
        w.Write(Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0));
        return ((MemoryStream)w.BaseStream).ToArray();
    }

    static byte[] Done(byte token, ushort status, long count)
    {
        var done = new byte[13];
        done[0] = token;
        BitConverter.TryWriteBytes(done.AsSpan(1), status);
        BitConverter.TryWriteBytes(done.AsSpan(5), count);
        return done;
    }

    static byte[] BVarChar(string text) => new[] { (byte)text.Length }.Concat(Encoding.Unicode.GetBytes(text)).ToArray();
}
