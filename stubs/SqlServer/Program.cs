// Stand-in for SQL Server, which can't be had here: a small TDS 7.4 server on 127.0.0.1 that hands
// every statement to SQLite through Microsoft.Data.Sqlite. It speaks the part of TDS that Mono's
// System.Data.SqlClient uses: PRELOGIN (no encryption), LOGIN7, SQL batches and RPC sp_executesql,
// with results as COLMETADATA, ROW and DONE, and failures as ERROR tokens. The T-SQL it is given is
// turned into SQLite's dialect by TSql.Translate.
// Usage: SqlServer <port> <SQLite file> <schema file, run when the SQLite file is missing>
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using Microsoft.Data.Sqlite;

static class Program
{
	/// <summary>
	/// Set in Main before any connection is opened, so that each session's Open uses the same
	/// SQLite file.
	/// </summary>
	static string connectionString;

	static void Main(string[] args)
	{
		int port = int.Parse(args[0]);
		string file = args[1];
		connectionString = new SqliteConnectionStringBuilder { DataSource = file, DefaultTimeout = 30 }.ToString();
		bool fresh = !File.Exists(file);
		using (SqliteConnection db = Open())
		{
			if (fresh)
			{
				using SqliteCommand schema = db.CreateCommand();
				schema.CommandText = TSql.Translate(File.ReadAllText(args[2]));
				schema.ExecuteNonQuery();
			}
		}
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("SQL Server stand-in on 127.0.0.1," + port + " with " + file);
		while (true)
		{
			TcpClient client = listener.AcceptTcpClient();
			new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
		}
	}

	internal static SqliteConnection Open()
	{
		SqliteConnection db = new SqliteConnection(connectionString);
		db.Open();
		using SqliteCommand pragma = db.CreateCommand();
		pragma.CommandText = "PRAGMA journal_mode=WAL; PRAGMA busy_timeout=10000;";
		pragma.ExecuteNonQuery();
		return db;
	}
}

/// <summary>One client connection: reads TDS messages and answers each of them.</summary>
class Session
{
	const int PacketSize = 4096;
	static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
	readonly TcpClient client;
	Stream stream;
	SqliteConnection db;
	byte packetId;

	public Session(TcpClient client)
	{
		this.client = client;
	}

	public void Run()
	{
		try
		{
			using (client)
			{
				stream = client.GetStream();
				db = Program.Open();
				while (true)
				{
					byte type;
					byte[] message = ReadMessage(out type);
					if (message == null) break;
					switch (type)
					{
						case 0x12: PreLogin(); break;
						case 0x10: Login(); break;
						case 0x01: Execute(Encoding.Unicode.GetString(message, SkipHeaders(message), message.Length - SkipHeaders(message)), new List<SqliteParameter>(), false); break;
						case 0x03: Rpc(message); break;
						// An attention gets only a DONE carrying the attention bit. Each request
						// is answered in full before the next one is read, so nothing is left
						// running to cancel, whereas SQL Server stops the batch in progress.
						case 0x06: Send(new TdsWriter().Done(0xFD, 0x20, 0)); break;
						// Other message types, such as the transaction manager requests that SQL
						// Server handles, get an error here.
						default: Send(new TdsWriter().Error("不支持的请求类型 " + type).Done(0xFD, 0x02, 0)); break;
					}
				}
			}
		}
		catch (IOException) { }
		catch (Exception e) { Console.Error.WriteLine(e); }
		finally { db?.Dispose(); }
	}

	byte[] ReadMessage(out byte type)
	{
		type = 0;
		MemoryStream message = new MemoryStream();
		byte[] header = new byte[8];
		while (true)
		{
			if (!ReadFull(header)) return null;
			type = header[0];
			int length = (header[2] << 8) | header[3];
			byte[] body = new byte[length - 8];
			if (!ReadFull(body)) return null;
			message.Write(body);
			// Status bit 1 ends the message; bit 8 (reset of a pooled connection) needs nothing here.
			if ((header[1] & 0x01) != 0) return message.ToArray();
		}
	}

	bool ReadFull(byte[] buffer)
	{
		int read = 0;
		while (read < buffer.Length)
		{
			int n = stream.Read(buffer, read, buffer.Length - read);
			if (n == 0) return false;
			read += n;
		}
		return true;
	}

	void Send(TdsWriter tokens)
	{
		byte[] data = tokens.ToArray();
		int offset = 0;
		do
		{
			int chunk = Math.Min(PacketSize - 8, data.Length - offset);
			bool last = offset + chunk == data.Length;
			byte[] packet = new byte[chunk + 8];
			packet[0] = 0x04;
			packet[1] = (byte)(last ? 0x01 : 0x00);
			packet[2] = (byte)((chunk + 8) >> 8);
			packet[3] = (byte)(chunk + 8);
			packet[6] = ++packetId;
			Array.Copy(data, offset, packet, 8, chunk);
			stream.Write(packet);
			offset += chunk;
		} while (offset < data.Length);
		stream.Flush();
	}

	void PreLogin()
	{
		// VERSION, ENCRYPTION (2: not supported, so the client sends everything in the clear),
		// INSTOPT and MARS, each as token, offset and length, then the values.
		TdsWriter w = new TdsWriter();
		byte[][] values = { new byte[] { 11, 0, 0x0C, 0x38, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
		byte[] tokens = { 0, 1, 2, 4 };
		int offset = values.Length * 5 + 1;
		for (int i = 0; i < values.Length; i++)
		{
			w.U8(tokens[i]).U8((byte)(offset >> 8)).U8((byte)offset).U8(0).U8((byte)values[i].Length);
			offset += values[i].Length;
		}
		w.U8(0xFF);
		foreach (byte[] value in values) w.Bytes(value);
		Send(w);
	}

	/// <summary>
	/// Any login is accepted: LOGIN7's user, password and database are never read, and the database
	/// is always reported as B2Bsite, whereas SQL Server checks the credentials.
	/// </summary>
	void Login()
	{
		TdsWriter w = new TdsWriter();
		w.EnvChange(1, "B2Bsite", "master");
		w.U8(0xE3).U16(8).U8(7).U8(5).Bytes(Collation).U8(0);
		byte[] name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
		w.U8(0xAD).U16((ushort)(10 + name.Length)).U8(1).Bytes(new byte[] { 0x74, 0, 0, 0x04 });
		w.U8((byte)(name.Length / 2)).Bytes(name).Bytes(new byte[] { 11, 0, 0x0C, 0x38 });
		w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
		w.Done(0xFD, 0, 0);
		Send(w);
	}

	static int SkipHeaders(byte[] message)
	{
		// ALL_HEADERS: its total length comes first.
		return message.Length >= 4 ? BitConverter.ToInt32(message, 0) : 0;
	}

	void Rpc(byte[] message)
	{
		TdsReader r = new TdsReader(message, SkipHeaders(message));
		int nameLength = r.U16();
		string procedure = nameLength == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Chars(nameLength);
		r.U16();
		List<SqliteParameter> parameters = new List<SqliteParameter>();
		while (r.Position < message.Length && message[r.Position] != 0x80 && message[r.Position] != 0xFF)
		{
			string name = r.Chars(r.U8());
			r.U8();
			parameters.Add(new SqliteParameter(name, r.Value() ?? DBNull.Value));
		}
		// Only sp_executesql is run; any other named procedure, which SQL Server would execute,
		// gets an error instead.
		if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || parameters.Count == 0)
		{
			Send(new TdsWriter().Error("不支持的存储过程 " + procedure).Done(0xFE, 0x02, 0));
			return;
		}
		// @stmt, then @params (the declarations, not needed by SQLite), then the values.
		Execute(parameters[0].Value.ToString(), parameters.Skip(2).ToList(), true);
	}

	void Execute(string sql, List<SqliteParameter> parameters, bool rpc)
	{
		byte done = rpc ? (byte)0xFF : (byte)0xFD;
		TdsWriter w = new TdsWriter();
		try
		{
			using SqliteCommand command = db.CreateCommand();
			// Statements run in SQLite's dialect after TSql.Translate, so T-SQL that it does not
			// rewrite can fail or behave differently than on SQL Server.
			command.CommandText = TSql.Translate(sql);
			command.Parameters.AddRange(parameters);
			using SqliteDataReader reader = command.ExecuteReader();
			bool results = false;
			do
			{
				if (reader.FieldCount == 0) continue;
				results = true;
				w.Done(done, 0x11, WriteResult(w, reader));
			} while (reader.NextResult());
			if (!results) w.Done(done, 0x11, reader.RecordsAffected);
			if (rpc) w.U8(0x79).U32(0).Done(0xFE, 0, 0);
			else w.Done(0xFD, 0, 0);
		}
		catch (SqliteException e)
		{
			w = new TdsWriter().Error(e.Message + " [" + sql + "]").Done(rpc ? (byte)0xFE : (byte)0xFD, 0x02, 0);
		}
		Send(w);
	}

	static long WriteResult(TdsWriter w, SqliteDataReader reader)
	{
		List<object[]> rows = new List<object[]>();
		while (reader.Read())
		{
			object[] row = new object[reader.FieldCount];
			reader.GetValues(row);
			rows.Add(row);
		}
		Kind[] kinds = new Kind[reader.FieldCount];
		w.U8(0x81).U16((ushort)kinds.Length);
		for (int i = 0; i < kinds.Length; i++)
		{
			// The column type is guessed from SQLite's declared type and the values actually
			// returned. The same column can therefore be sent as a different TDS type from one
			// result set to the next.
			kinds[i] = KindOf(reader.GetDataTypeName(i), rows.Select(row => row[i]).Where(v => v is not DBNull));
			w.U32(0).U16(0x0001);
			switch (kinds[i])
			{
				case Kind.Int: w.U8(0x26).U8(4); break;
				case Kind.BigInt: w.U8(0x26).U8(8); break;
				case Kind.Float: w.U8(0x6D).U8(8); break;
				case Kind.DateTime: w.U8(0x6F).U8(8); break;
				// Text always goes out as nvarchar(max) and blobs as varbinary(max), whatever
				// length the table declares.
				case Kind.Text: w.U8(0xE7).U16(0xFFFF).Bytes(Collation); break;
				case Kind.Blob: w.U8(0xA5).U16(0xFFFF); break;
			}
			string name = reader.GetName(i);
			w.U8((byte)name.Length).Bytes(Encoding.Unicode.GetBytes(name));
		}
		foreach (object[] row in rows)
		{
			w.U8(0xD1);
			for (int i = 0; i < row.Length; i++) w.Value(kinds[i], row[i]);
		}
		return rows.Count;
	}

	static Kind KindOf(string declared, IEnumerable<object> values)
	{
		string type = (declared ?? "").ToLowerInvariant();
		bool allIntegers = values.All(v => v is long), allNumbers = values.All(v => v is long || v is double);
		Kind integer = values.All(v => v is long l && l >= int.MinValue && l <= int.MaxValue) ? Kind.Int : Kind.BigInt;
		if (type.Contains("int")) return allIntegers ? integer : allNumbers ? Kind.Float : Kind.Text;
		if (type.Contains("date") || type.Contains("time")) return Kind.DateTime;
		// Money, decimal and numeric columns are returned as float rather than as SQL Server's
		// exact types.
		if (new[] { "float", "real", "money", "decimal", "numeric", "double" }.Any(type.Contains)) return allNumbers ? Kind.Float : Kind.Text;
		if (new[] { "image", "binary", "blob" }.Any(type.Contains)) return Kind.Blob;
		if (type.Contains("char") || type.Contains("text")) return Kind.Text;
		if (values.Any() && allIntegers) return integer;
		if (values.Any() && allNumbers) return Kind.Float;
		return values.Any(v => v is byte[]) ? Kind.Blob : Kind.Text;
	}
}

/// <summary>The TDS type that a result column is sent as.</summary>
enum Kind { Int, BigInt, Float, DateTime, Text, Blob }

/// <summary>Builds a response out of TDS tokens.</summary>
class TdsWriter
{
	readonly MemoryStream buffer = new MemoryStream();

	public byte[] ToArray() => buffer.ToArray();
	public TdsWriter U8(byte value) { buffer.WriteByte(value); return this; }
	public TdsWriter U16(ushort value) => Bytes(BitConverter.GetBytes(value));
	public TdsWriter U32(uint value) => Bytes(BitConverter.GetBytes(value));
	public TdsWriter U64(ulong value) => Bytes(BitConverter.GetBytes(value));
	public TdsWriter Bytes(byte[] value) { buffer.Write(value); return this; }
	TdsWriter BVarChar(string value) => U8((byte)value.Length).Bytes(Encoding.Unicode.GetBytes(value));

	public TdsWriter Done(byte token, ushort status, long count)
	{
		return U8(token).U16(status).U16(0xC1).U64((ulong)count);
	}

	public TdsWriter EnvChange(byte type, string newValue, string oldValue)
	{
		U8(0xE3).U16((ushort)(3 + 2 * (newValue.Length + oldValue.Length))).U8(type);
		return BVarChar(newValue).BVarChar(oldValue);
	}

	public TdsWriter Error(string message)
	{
		byte[] text = Encoding.Unicode.GetBytes(message);
		U8(0xAA).U16((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + 1 + 4));
		// Every failure reaches the client as error 50000 with state 1 and severity 16, carrying
		// SQLite's message and the statement, not SQL Server's own error numbers.
		U32(50000).U8(1).U8(16).U16((ushort)message.Length).Bytes(text);
		return U8(0).U8(0).U32(1);
	}

	public void Value(Kind kind, object value)
	{
		bool isNull = value is DBNull;
		switch (kind)
		{
			case Kind.Int:
				if (isNull) U8(0); else U8(4).U32((uint)(int)Convert.ToInt64(value));
				break;
			case Kind.BigInt:
				if (isNull) U8(0); else U8(8).U64((ulong)Convert.ToInt64(value));
				break;
			case Kind.Float:
				if (isNull) U8(0); else U8(8).Bytes(BitConverter.GetBytes(Convert.ToDouble(value)));
				break;
			case Kind.DateTime:
				DateTime time;
				if (isNull || !DateTime.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out time))
				{
					U8(0);
					break;
				}
				int days = (time.Date - new DateTime(1900, 1, 1)).Days;
				uint ticks = (uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3);
				U8(8).U32((uint)days).U32(ticks);
				break;
			default:
				if (isNull) { U64(ulong.MaxValue); break; }
				byte[] data = value as byte[] ?? (kind == Kind.Text ? Encoding.Unicode : Encoding.UTF8).GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
				if (kind == Kind.Text && value is byte[]) data = Encoding.Unicode.GetBytes(Encoding.UTF8.GetString(data));
				U64((ulong)data.Length);
				if (data.Length > 0) U32((uint)data.Length).Bytes(data);
				U32(0);
				break;
		}
	}
}

/// <summary>Reads the parameters of an RPC request.</summary>
class TdsReader
{
	readonly byte[] data;
	public int Position;

	public TdsReader(byte[] data, int position)
	{
		this.data = data;
		Position = position;
	}

	public byte U8() => data[Position++];
	public int U16() { int v = BitConverter.ToUInt16(data, Position); Position += 2; return v; }
	public int I32() { int v = BitConverter.ToInt32(data, Position); Position += 4; return v; }
	byte[] Take(int n) { byte[] v = data.AsSpan(Position, n).ToArray(); Position += n; return v; }
	public string Chars(int n) => Encoding.Unicode.GetString(Take(2 * n));

	/// <summary>A TYPE_INFO and the value after it, as SQLite takes it (null for NULL).</summary>
	public object Value()
	{
		byte type = U8();
		switch (type)
		{
			case 0x1F: return null;
			case 0x30: case 0x32: return (long)U8();
			case 0x34: return (long)BitConverter.ToInt16(Take(2));
			case 0x38: return (long)I32();
			case 0x7F: return BitConverter.ToInt64(Take(8));
			case 0x3B: return (double)BitConverter.ToSingle(Take(4));
			case 0x3E: return BitConverter.ToDouble(Take(8));
			case 0x3D: return Fixed(0x6F, Take(8));
			case 0x3A: return Fixed(0x6F, Take(4));
			case 0x3C: return Fixed(0x6E, Take(8));
			case 0x7A: return Fixed(0x6E, Take(4));
			case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: case 0x24:
				{
					U8();
					int length = U8();
					return length == 0 ? null : Fixed(type, Take(length));
				}
			case 0x6A: case 0x6C:
				{
					U8();
					U8();
					int scale = U8();
					int length = U8();
					if (length == 0) return null;
					bool positive = U8() == 1;
					// Decimal and numeric parameters become double, so digits beyond double
					// precision are lost, where SQL Server would keep them.
					double magnitude = (double)new BigInteger(Take(length - 1), isUnsigned: true) / Math.Pow(10, scale);
					return positive ? magnitude : -magnitude;
				}
			case 0xA5: case 0xA7: case 0xAD: case 0xAF: case 0xE7: case 0xEF:
				{
					int max = U16();
					bool text = type == 0xA7 || type == 0xAF || type == 0xE7 || type == 0xEF;
					if (text) Take(5);
					byte[] bytes;
					if (max == 0xFFFF) bytes = Plp();
					else
					{
						int length = U16();
						bytes = length == 0xFFFF ? null : Take(length);
					}
					if (bytes == null || !text) return bytes;
					return (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.Latin1).GetString(bytes);
				}
			case 0x22: case 0x23: case 0x63:
				{
					I32();
					if (type != 0x22) Take(5);
					int length = I32();
					if (length == -1) return null;
					byte[] bytes = Take(length);
					return type == 0x22 ? bytes : (type == 0x63 ? Encoding.Unicode : Encoding.Latin1).GetString(bytes);
				}
			default:
				throw new NotSupportedException("TDS type 0x" + type.ToString("X2"));
		}
	}

	byte[] Plp()
	{
		ulong total = BitConverter.ToUInt64(Take(8));
		if (total == ulong.MaxValue) return null;
		MemoryStream bytes = new MemoryStream();
		while (true)
		{
			int chunk = I32();
			if (chunk == 0) return bytes.ToArray();
			bytes.Write(Take(chunk));
		}
	}

	static object Fixed(byte type, byte[] v)
	{
		switch (type)
		{
			case 0x26: return v.Length == 1 ? v[0] : v.Length == 2 ? BitConverter.ToInt16(v) : v.Length == 4 ? BitConverter.ToInt32(v) : BitConverter.ToInt64(v);
			case 0x68: return (long)v[0];
			case 0x6D: return v.Length == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v);
			case 0x6E:
				long money = v.Length == 4 ? BitConverter.ToInt32(v) : ((long)BitConverter.ToInt32(v, 0) << 32) | BitConverter.ToUInt32(v, 4);
				return money / 10000.0;
			case 0x6F:
				DateTime time = v.Length == 4
					? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2))
					: new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) / 0.3));
				// Date and time parameters are handed to SQLite as text in yyyy-MM-dd HH:mm:ss
				// form, which drops milliseconds.
				return time.ToString("yyyy-MM-dd HH:mm:ss");
			default: return new Guid(v).ToString();
		}
	}
}
