// SQL Server stand-in for WelvoMex: a small TDS 7.4 server, written from the public protocol
// description and from what Mono's System.Data.SqlClient sends, since no SQL Server can be had
// here. It answers pre-login (no encryption), login and RPC calls of the nine stored procedures of
// 001_WelvoMexWeb/Database/WelvoMex.sql, with the same semantics, keeping the News rows in memory.
// Any other procedure gets an error reply (2812). Usage: mono WelvoMex.SqlServerStandIn.exe PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WelvoMex.SqlServerStandIn
{
    /// <summary>
    /// One row of the News table.
    /// </summary>
    internal sealed class NewsRow
    {
        public int NewsId;
        public string NewsTitle;
        public string NewsText;
        public string NewsRSSText;
        public DateTime? NewsDate;
        public string NewsLink;
        public bool Active;
        public bool Secured;
        public int NewsCategoryId;
        public byte[] TimeModified;
    }

    /// <summary>
    /// The News table and its nine procedures.
    /// </summary>
    internal sealed class NewsStore
    {
        /// <summary>
        /// The rows live only in this process's memory, start empty and are lost at every restart,
        /// unlike SQL Server, which keeps table data in its database files; every session shares
        /// this one store.
        /// </summary>
        private readonly List<NewsRow> _Rows = new List<NewsRow>();
        private int _NextId = 1;
        private long _RowVersion;

        /// <summary>
        /// Runs a procedure: the rows it returns, or null and the count of rows it changed.
        /// Throws KeyNotFoundException for an unknown procedure.
        /// </summary>
        public List<NewsRow> Execute(string procedure, Dictionary<string, object> parameters, out int rowCount)
        {
            lock (_Rows)
            {
                rowCount = 0;
                IEnumerable<NewsRow> newest = _Rows.OrderByDescending(r => r.NewsDate).ThenByDescending(r => r.NewsId);
                NewsRow latest = newest.FirstOrDefault(r => r.Active);
                switch (procedure.ToUpperInvariant())
                {
                    case "GETALLNEWS":
                        return newest.ToList();
                    case "GETRSSNEWS":
                        return newest.Where(r => r.Active).ToList();
                    case "GETPUBLICRSSNEWS":
                        return newest.Where(r => r.Active && !r.Secured).ToList();
                    case "GETLATESTNEWS":
                        return newest.Where(r => r == latest).ToList();
                    case "GETPREVIOUSNEWS":
                        return newest.Where(r => r.Active && r != latest).ToList();
                    case "GETNEWSARTICLE":
                        return _Rows.Where(r => r.NewsId == Int(parameters, "@newsId_in")).ToList();
                    case "INSERTNEWS":
                        NewsRow row = new NewsRow();
                        row.NewsId = _NextId++;
                        Fill(row, parameters);
                        _Rows.Add(row);
                        rowCount = 1;
                        return null;
                    case "UPDATENEWS":
                        foreach (NewsRow match in Matching(parameters))
                        {
                            Fill(match, parameters);
                            rowCount++;
                        }
                        return null;
                    case "DELETENEWS":
                        foreach (NewsRow match in Matching(parameters))
                        {
                            _Rows.Remove(match);
                            rowCount++;
                        }
                        return null;
                    default:
                        throw new KeyNotFoundException(procedure);
                }
            }
        }

        /// <summary>
        /// The row with @newsId_in whose TimeModified equals @timeModified_in.
        /// </summary>
        private List<NewsRow> Matching(Dictionary<string, object> parameters)
        {
            byte[] timeModified = Value(parameters, "@timeModified_in") as byte[];
            return _Rows.Where(r => r.NewsId == Int(parameters, "@newsId_in")
                && timeModified != null && r.TimeModified.SequenceEqual(timeModified)).ToList();
        }

        private void Fill(NewsRow row, Dictionary<string, object> parameters)
        {
            row.NewsTitle = (string)Value(parameters, "@newsTitle_in");
            row.NewsText = (string)Value(parameters, "@newsText_in");
            row.NewsRSSText = (string)Value(parameters, "@newsRSSText_in");
            row.NewsDate = (DateTime?)Value(parameters, "@newsDate_in");
            row.NewsLink = (string)Value(parameters, "@newsLink_in");
            row.Active = Convert.ToBoolean(Value(parameters, "@active_in"));
            row.Secured = Convert.ToBoolean(Value(parameters, "@secured_in"));
            row.NewsCategoryId = Int(parameters, "@newsCategoryId_in");
            byte[] version = BitConverter.GetBytes(++_RowVersion);
            Array.Reverse(version);
            row.TimeModified = version;
        }

        private static object Value(Dictionary<string, object> parameters, string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? value : null;
        }

        private static int Int(Dictionary<string, object> parameters, string name)
        {
            return Convert.ToInt32(Value(parameters, name) ?? 0);
        }
    }

    /// <summary>
    /// Writes TDS tokens in little-endian order.
    /// </summary>
    internal sealed class TokenWriter
    {
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        public static readonly Encoding Latin1 = Encoding.GetEncoding(1252);
        private static readonly DateTime BaseDate = new DateTime(1900, 1, 1);

        private readonly MemoryStream _Stream = new MemoryStream();

        public byte[] ToArray()
        {
            return _Stream.ToArray();
        }

        public void Byte(int value)
        {
            _Stream.WriteByte((byte)value);
        }

        public void UShort(int value)
        {
            Bytes(BitConverter.GetBytes((ushort)value));
        }

        public void Int(int value)
        {
            Bytes(BitConverter.GetBytes(value));
        }

        public void Long(long value)
        {
            Bytes(BitConverter.GetBytes(value));
        }

        public void Bytes(byte[] value)
        {
            _Stream.Write(value, 0, value.Length);
        }

        /// <summary>
        /// A string with a one-byte (or two-byte) count of UTF-16 characters.
        /// </summary>
        public void Text(string value, bool wide)
        {
            if (wide)
            {
                UShort(value.Length);
            }
            else
            {
                Byte(value.Length);
            }
            Bytes(Encoding.Unicode.GetBytes(value));
        }

        public void Done(int token, int status, int command, long count)
        {
            Byte(token);
            UShort(status);
            UShort(command);
            Long(count);
        }

        public void Error(int number, string message)
        {
            TokenWriter body = new TokenWriter();
            body.Int(number);
            body.Byte(1);
            body.Byte(16);
            body.Text(message, true);
            body.Text("WelvoMexSqlServer", false);
            body.Text(string.Empty, false);
            body.Int(1);
            byte[] bytes = body.ToArray();
            Byte(0xAA);
            UShort(bytes.Length);
            Bytes(bytes);
        }

        public void VarChar(string value)
        {
            if (value == null)
            {
                UShort(0xFFFF);
                return;
            }
            byte[] bytes = Latin1.GetBytes(value);
            UShort(bytes.Length);
            Bytes(bytes);
        }

        public void DateTime(DateTime? value)
        {
            if (!value.HasValue)
            {
                Byte(0);
                return;
            }
            int days = (value.Value.Date - BaseDate).Days;
            long ticks = (long)Math.Round(value.Value.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
            if (ticks >= 300L * 86400)
            {
                days++;
                ticks = 0;
            }
            Byte(8);
            Int(days);
            Int((int)ticks);
        }

        public static DateTime ReadDateTime(byte[] value)
        {
            int days = BitConverter.ToInt32(value, 0);
            uint ticks = BitConverter.ToUInt32(value, 4);
            return BaseDate.AddDays(days).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerSecond / 300.0)));
        }
    }

    /// <summary>
    /// One client connection: reads TDS messages and answers them.
    /// </summary>
    internal sealed class Session
    {
        private const int PreLogin = 0x12;
        private const int Login7 = 0x10;
        private const int Rpc = 0x03;
        private const int Reply = 0x04;

        private readonly NetworkStream _Stream;
        private readonly NewsStore _Store;

        public Session(TcpClient client, NewsStore store)
        {
            _Stream = client.GetStream();
            _Store = store;
        }

        public void Run()
        {
            int type;
            byte[] message;
            while ((message = ReadMessage(out type)) != null)
            {
                if (type == PreLogin)
                {
                    // VERSION (15.0.2000) and ENCRYPTION NOT_SUP, then the terminator.
                    Send(new byte[] { 0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 0x02 });
                }
                else if (type == Login7)
                {
                    // Any Login7 message is accepted without reading its user, password or
                    // database, unlike SQL Server, which checks the credentials. The only
                    // ENVCHANGE in the reply sets the collation, whereas SQL Server also reports
                    // the database, the language and the packet size.
                    TokenWriter reply = new TokenWriter();
                    reply.Byte(0xE3);
                    reply.UShort(8);
                    reply.Byte(7);
                    reply.Byte(5);
                    reply.Bytes(TokenWriter.Collation);
                    reply.Byte(0);
                    TokenWriter loginAck = new TokenWriter();
                    loginAck.Byte(1);
                    loginAck.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                    loginAck.Text("Microsoft SQL Server", false);
                    loginAck.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
                    byte[] ack = loginAck.ToArray();
                    reply.Byte(0xAD);
                    reply.UShort(ack.Length);
                    reply.Bytes(ack);
                    reply.Done(0xFD, 0, 0, 0);
                    Send(reply.ToArray());
                }
                else if (type == Rpc)
                {
                    Send(Call(message));
                }
                else
                {
                    // Any other message type gets error 40000 here, including a SQL batch or an
                    // attention. SQL Server runs batches and answers an attention, so only stored
                    // procedure calls by RPC work against this stub.
                    TokenWriter reply = new TokenWriter();
                    reply.Error(40000, "The stand-in does not support TDS message type " + type + ".");
                    reply.Done(0xFD, 0x02, 0, 0);
                    Send(reply.ToArray());
                }
            }
        }

        /// <summary>
        /// Runs one RPC request and gives its reply.
        /// </summary>
        private byte[] Call(byte[] message)
        {
            BinaryReader reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            reader.ReadBytes(reader.ReadInt32() - 4);
            // Only a procedure given by name is read. SQL Server also accepts a length of 0xFFFF
            // followed by a procedure number, and this stub does not handle that form.
            string procedure = new string(reader.ReadChars(reader.ReadUInt16()));
            reader.ReadUInt16();
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                string name = new string(reader.ReadChars(reader.ReadByte()));
                reader.ReadByte();
                parameters[name] = ReadParameter(reader);
            }

            TokenWriter reply = new TokenWriter();
            int rowCount;
            List<NewsRow> rows;
            try
            {
                rows = _Store.Execute(procedure, parameters, out rowCount);
            }
            catch (KeyNotFoundException)
            {
                reply.Error(2812, "Could not find stored procedure '" + procedure + "'.");
                reply.Done(0xFE, 0x02, 0xE0, 0);
                return reply.ToArray();
            }

            int command;
            if (rows != null)
            {
                WriteRows(reply, rows);
                command = 0xC1;
                rowCount = rows.Count;
            }
            else
            {
                command = procedure.StartsWith("Insert", StringComparison.OrdinalIgnoreCase) ? 0xC3
                    : procedure.StartsWith("Update", StringComparison.OrdinalIgnoreCase) ? 0xC5 : 0xC4;
            }
            reply.Done(0xFF, 0x11, command, rowCount);
            reply.Byte(0x79);
            // The return status is always 0 here, whatever the procedure did; SQL Server sends the
            // value that the procedure returns.
            reply.Int(0);
            reply.Done(0xFE, 0, 0xE0, 0);
            return reply.ToArray();
        }

        private static object ReadParameter(BinaryReader reader)
        {
            // Only a few parameter types are read: varchar, varbinary and binary, intn, datetimen
            // and bitn. Any other type throws, which ends the session, while SQL Server accepts
            // every TDS type.
            int type = reader.ReadByte();
            switch (type)
            {
                case 0xA7:
                    bool plp = reader.ReadUInt16() == 0xFFFF;
                    // The five collation bytes are skipped, so text is decoded as code page 1252
                    // whatever its collation, whereas SQL Server decodes text by that collation.
                    reader.ReadBytes(5);
                    if (plp)
                    {
                        if (reader.ReadUInt64() == ulong.MaxValue)
                        {
                            return null;
                        }
                        MemoryStream text = new MemoryStream();
                        for (int chunk = reader.ReadInt32(); chunk > 0; chunk = reader.ReadInt32())
                        {
                            text.Write(reader.ReadBytes(chunk), 0, chunk);
                        }
                        return TokenWriter.Latin1.GetString(text.ToArray());
                    }
                    int length = reader.ReadUInt16();
                    return length == 0xFFFF ? null : TokenWriter.Latin1.GetString(reader.ReadBytes(length));
                case 0xAD:
                case 0xA5:
                    reader.ReadUInt16();
                    int size = reader.ReadUInt16();
                    return size == 0xFFFF ? null : reader.ReadBytes(size);
                case 0x26:
                case 0x6F:
                case 0x68:
                    reader.ReadByte();
                    byte[] value = reader.ReadBytes(reader.ReadByte());
                    if (value.Length == 0)
                    {
                        return null;
                    }
                    if (type == 0x6F)
                    {
                        return TokenWriter.ReadDateTime(value);
                    }
                    long number = 0;
                    for (int i = value.Length - 1; i >= 0; i--)
                    {
                        number = (number << 8) | value[i];
                    }
                    return type == 0x68 ? (object)(number != 0) : number;
                default:
                    throw new NotSupportedException("TDS type " + type);
            }
        }

        /// <summary>
        /// COLMETADATA for the News columns and a ROW for each row.
        /// </summary>
        private static void WriteRows(TokenWriter reply, List<NewsRow> rows)
        {
            string[] varChars = { "NewsTitle", "NewsText", "NewsRSSText" };
            int[] varCharLengths = { 50, 800, 800 };
            reply.Byte(0x81);
            reply.UShort(10);
            Column(reply, 0, 0, 0x38, "NewsId");
            for (int i = 0; i < varChars.Length; i++)
            {
                VarCharColumn(reply, varCharLengths[i], varChars[i]);
            }
            Column(reply, 0, 1, 0x6F, "NewsDate", 8);
            VarCharColumn(reply, 200, "NewsLink");
            Column(reply, 0, 1, 0x68, "Active", 1);
            Column(reply, 0, 1, 0x68, "Secured", 1);
            Column(reply, 0, 1, 0x26, "NewsCategoryId", 4);
            reply.Int(80);
            reply.UShort(0);
            reply.Byte(0xAD);
            reply.UShort(8);
            reply.Text("TimeModified", false);

            foreach (NewsRow row in rows)
            {
                reply.Byte(0xD1);
                reply.Int(row.NewsId);
                reply.VarChar(row.NewsTitle);
                reply.VarChar(row.NewsText);
                reply.VarChar(row.NewsRSSText);
                reply.DateTime(row.NewsDate);
                reply.VarChar(row.NewsLink);
                reply.Byte(1);
                reply.Byte(row.Active ? 1 : 0);
                reply.Byte(1);
                reply.Byte(row.Secured ? 1 : 0);
                reply.Byte(4);
                reply.Int(row.NewsCategoryId);
                reply.UShort(8);
                reply.Bytes(row.TimeModified);
            }
        }

        private static void Column(TokenWriter reply, int userType, int flags, int type, string name, params int[] length)
        {
            reply.Int(userType);
            reply.UShort(flags);
            reply.Byte(type);
            foreach (int size in length)
            {
                reply.Byte(size);
            }
            reply.Text(name, false);
        }

        private static void VarCharColumn(TokenWriter reply, int maxLength, string name)
        {
            reply.Int(0);
            reply.UShort(1);
            reply.Byte(0xA7);
            reply.UShort(maxLength);
            reply.Bytes(TokenWriter.Collation);
            reply.Text(name, false);
        }

        /// <summary>
        /// Reads packets up to the one marked end of message; null when the client has gone.
        /// </summary>
        private byte[] ReadMessage(out int type)
        {
            MemoryStream message = new MemoryStream();
            type = 0;
            byte[] header = new byte[8];
            do
            {
                if (!ReadFully(header))
                {
                    return null;
                }
                type = header[0];
                byte[] payload = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(payload))
                {
                    return null;
                }
                message.Write(payload, 0, payload.Length);
            }
            while ((header[1] & 0x01) == 0);
            return message.ToArray();
        }

        private bool ReadFully(byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int count = _Stream.Read(buffer, read, buffer.Length - read);
                if (count <= 0)
                {
                    return false;
                }
                read += count;
            }
            return true;
        }

        /// <summary>
        /// Sends a reply message in packets of at most 4096 bytes.
        /// </summary>
        private void Send(byte[] message)
        {
            // Packets are cut at 4096 bytes whatever size the client asked for at login, whereas
            // SQL Server uses the negotiated packet size. Bytes 4 and 5, the SPID, stay zero,
            // where SQL Server puts the session's id.
            const int MaxPayload = 4096 - 8;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(MaxPayload, message.Length - offset);
                bool last = offset + length >= message.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = packetId++;
                Array.Copy(message, offset, packet, 8, length);
                _Stream.Write(packet, 0, packet.Length);
                offset += length;
            }
            while (offset < message.Length);
        }
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: WelvoMex.SqlServerStandIn.exe PORT");
                return 2;
            }
            NewsStore store = new NewsStore();
            // Only the loopback address is listened on, whereas SQL Server listens on whatever
            // addresses it is configured for.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        new Session(client, store).Run();
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine(ex);
                    }
                    finally
                    {
                        client.Close();
                    }
                });
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
