// Stand-in for System.Data.SQLite: only the members that ManagedUtils.UserSettings calls, handing
// on to Mono.Data.Sqlite, which Mono ships with its own native SQLite binding.
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SQLite
{
    /// <summary>
    /// Unlike System.Data.SQLite's SQLiteConnection, this class does not derive from DbConnection
    /// and is not IDisposable, so it cannot stand in a using block. Open and Close are its only
    /// members.
    /// </summary>
    public class SQLiteConnection
    {
        internal readonly SqliteConnection m_connection;

        public SQLiteConnection(string connectionString)
        {
            m_connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            m_connection.Open();
        }

        public void Close()
        {
            m_connection.Close();
        }
    }

    /// <summary>
    /// Only CommandText and ExecuteReader exist here. The library's SQLiteCommand also runs
    /// non-queries and scalar queries, binds parameters and can be disposed.
    /// </summary>
    public class SQLiteCommand
    {
        private readonly SqliteCommand m_command;

        public SQLiteCommand(SQLiteConnection connection)
        {
            m_command = connection.m_connection.CreateCommand();
        }

        public string CommandText
        {
            get { return m_command.CommandText; }
            set { m_command.CommandText = value; }
        }

        public SQLiteDataReader ExecuteReader()
        {
            return new SQLiteDataReader(m_command.ExecuteReader());
        }
    }

    /// <summary>
    /// A reader that DataTable.Load can take: every call goes to Mono's reader.
    /// </summary>
    public class SQLiteDataReader : DbDataReader
    {
        private readonly SqliteDataReader m_reader;

        internal SQLiteDataReader(SqliteDataReader reader)
        {
            m_reader = reader;
        }

        public override void Close() => m_reader.Close();
        public override int Depth => m_reader.Depth;
        public override int FieldCount => m_reader.FieldCount;
        public override bool HasRows => m_reader.HasRows;
        public override bool IsClosed => m_reader.IsClosed;
        public override int RecordsAffected => m_reader.RecordsAffected;
        public override object this[int ordinal] => m_reader[ordinal];
        public override object this[string name] => m_reader[name];
        public override bool GetBoolean(int ordinal) => m_reader.GetBoolean(ordinal);
        public override byte GetByte(int ordinal) => m_reader.GetByte(ordinal);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => m_reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => m_reader.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => m_reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => m_reader.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => m_reader.GetDateTime(ordinal);
        public override decimal GetDecimal(int ordinal) => m_reader.GetDecimal(ordinal);
        public override double GetDouble(int ordinal) => m_reader.GetDouble(ordinal);
        public override IEnumerator GetEnumerator() => m_reader.GetEnumerator();
        public override Type GetFieldType(int ordinal) => m_reader.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => m_reader.GetFloat(ordinal);
        public override Guid GetGuid(int ordinal) => m_reader.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => m_reader.GetInt16(ordinal);
        public override int GetInt32(int ordinal) => m_reader.GetInt32(ordinal);
        public override long GetInt64(int ordinal) => m_reader.GetInt64(ordinal);
        public override string GetName(int ordinal) => m_reader.GetName(ordinal);
        public override int GetOrdinal(string name) => m_reader.GetOrdinal(name);
        public override DataTable GetSchemaTable() => m_reader.GetSchemaTable();
        public override string GetString(int ordinal) => m_reader.GetString(ordinal);
        public override object GetValue(int ordinal) => m_reader.GetValue(ordinal);
        public override int GetValues(object[] values) => m_reader.GetValues(values);
        public override bool IsDBNull(int ordinal) => m_reader.IsDBNull(ordinal);
        public override bool NextResult() => m_reader.NextResult();
        public override bool Read() => m_reader.Read();
    }
}
