// A stand-in for Microsoft SQL Server, which can't be had here: it speaks the part of TDS that
// Mono's System.Data.SqlClient uses and runs each statement on SQLite through Mono.Data.Sqlite.
// mono SqlServer.exe <port> <database file> <schema.sql, run on a new database file>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

/// <summary>
/// Accepts TDS clients on a loopback port, one thread each, answers prelogin and login with fixed
/// replies, and runs each SQL batch or sp_executesql call on a SQLite file, one at a time under a
/// lock on the connection.
/// </summary>
public class SqlServer
{
    static SqliteConnection db;

    public static void Main(string[] args)
    {
        bool isNew = !File.Exists(args[1]);
        db = new SqliteConnection("Data Source=" + args[1]);
        db.Open();
        if (isNew)
        {
            Command(File.ReadAllText(args[2])).ExecuteNonQuery();
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        while (true)
        {
            new Thread(Serve).Start(listener.AcceptTcpClient());
        }
    }

    static SqliteCommand Command(string sql)
    {
        return new SqliteCommand(sql.Replace("GETDATE()", "datetime('now', 'localtime')").Replace("int IDENTITY(1,1)", "INTEGER"), db);
    }

    static void Serve(object client)
    {
        Stream net = ((TcpClient)client).GetStream();
        BinaryReader packets = new BinaryReader(net);
        try
        {
            while (true)
            {
                MemoryStream message = new MemoryStream();
                int type;
                byte[] header;
                do // a packet: type, status (1: the last), length, spid, id, window
                {
                    type = packets.ReadByte();
                    header = packets.ReadBytes(7);
                    int length = (header[1] << 8 | header[2]) - 8;
                    message.Write(packets.ReadBytes(length), 0, length);
                }
                while ((header[0] & 1) == 0);

                message.Position = 0;
                BinaryReader r = new BinaryReader(message, Encoding.Unicode);
                MemoryStream reply = new MemoryStream();
                BinaryWriter w = new BinaryWriter(reply, Encoding.Unicode);
                if (type == 0x12) // PRELOGIN: VERSION, and ENCRYPTION 2: not supported
                {
                    // Encryption is always refused here, whereas SQL Server can negotiate TLS.
                    w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 9, 0, 0, 0, 0, 0, 2 });
                }
                else if (type == 0x10) // LOGIN7: the collation, LOGINACK "SQL", DONE
                {
                    // Any login is accepted without checking credentials, unlike SQL Server, which
                    // authenticates it.
                    w.Write(new byte[] { 0xE3, 8, 0, 7, 5, 9, 4, 0xD0, 0, 0x34, 0, 0xAD, 16, 0, 1, 0x74, 0, 0, 4, 3, 0x53, 0, 0x51, 0, 0x4C, 0, 9, 0, 0, 0 });
                    Done(w, 0, 0);
                }
                else
                {
                    lock (db)
                    {
                        Execute(w, type, r);
                    }
                }

                byte[] data = reply.ToArray();
                for (int at = 0; at < data.Length; at += 4088)
                {
                    int n = Math.Min(4088, data.Length - at);
                    net.Write(new byte[] { 4, (byte)(at + n == data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, 0, 0 }, 0, 8);
                    net.Write(data, at, n);
                }
            }
        }
        catch (IOException) // the client has gone
        {
            net.Close();
        }
    }

    static SqliteParameter Parameter(BinaryReader r)
    {
        SqliteParameter parameter = new SqliteParameter(new string(r.ReadChars(r.ReadByte())), DBNull.Value);
        r.ReadByte();
        if (r.ReadByte() == 0xE7) // NVARCHAR: max length, collation, length or 0xFFFF for NULL, UTF-16LE
        {
            r.ReadBytes(7);
            int length = r.ReadUInt16();
            if (length != 0xFFFF)
            {
                parameter.Value = new string(r.ReadChars(length / 2));
            }
        }
        else if (r.ReadByte() > 0 && r.ReadByte() > 0) // DATETIMN: max length, length, days since 1900, 1/300 s
        {
            parameter.Value = new DateTime(1900, 1, 1).AddDays(r.ReadInt32()).AddMilliseconds(r.ReadUInt32() / 0.3).ToString("yyyy-MM-dd HH:mm:ss");
        }
        return parameter;
    }

    static void Execute(BinaryWriter w, int type, BinaryReader r)
    {
        r.ReadBytes(r.ReadInt32() - 4); // ALL_HEADERS
        Stream message = r.BaseStream;
        SqliteCommand cmd;
        if (type == 1) // SQL batch
        {
            cmd = Command(new string(r.ReadChars((int)(message.Length - message.Position) / 2)));
        }
        else // RPC: 0xFFFF, sp_executesql, options; the statement, the declarations, the parameters
        {
            r.ReadBytes(6);
            cmd = Command((string)Parameter(r).Value);
            Parameter(r);
            while (message.Position < message.Length)
            {
                cmd.Parameters.Add(Parameter(r));
            }
        }
        try
        {
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                int columns = reader.FieldCount;
                long count = 0;
                if (columns > 0)
                {
                    w.Write((byte)0x81);
                    w.Write((short)columns);
                }
                for (int i = 0; i < columns; i++) // nullable NVARCHAR(4000)
                {
                    // Every column is described as nullable NVARCHAR(4000) and its values sent as
                    // text, unlike SQL Server, which reports each column's own type.
                    w.Write(new byte[] { 0, 0, 0, 0, 1, 0, 0xE7, 0x40, 0x1F, 9, 4, 0xD0, 0, 0x34, (byte)reader.GetName(i).Length });
                    w.Write(reader.GetName(i).ToCharArray());
                }
                for (; reader.Read(); count++)
                {
                    w.Write((byte)0xD1);
                    for (int i = 0; i < columns; i++)
                    {
                        char[] text = Convert.ToString(reader.GetValue(i)).ToCharArray();
                        w.Write((short)(reader.IsDBNull(i) ? -1 : text.Length * 2));
                        w.Write(text);
                    }
                }
                Done(w, 0x10, columns > 0 ? count : reader.RecordsAffected);
            }
        }
        catch (SqliteException e)
        {
            w.Write((byte)0xAA);
            w.Write((short)(14 + e.Message.Length * 2));
            // Every SQLite error goes out as number 50000, class 16, rather than the specific
            // error numbers SQL Server sends.
            w.Write(50000);
            w.Write(new byte[] { 1, 16 }); // state, class
            w.Write((short)e.Message.Length);
            w.Write(e.Message.ToCharArray());
            w.Write(new byte[] { 0, 0, 1, 0, 0, 0 }); // server, procedure, line
            Done(w, 2, 0);
        }
    }

    static void Done(BinaryWriter w, short status, long count)
    {
        w.Write((byte)0xFD);
        w.Write(status);
        w.Write((short)0);
        w.Write(count);
    }
}
