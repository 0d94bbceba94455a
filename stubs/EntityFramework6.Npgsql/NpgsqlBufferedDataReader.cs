// Stand-in: Entity Framework 6 provider for PostgreSQL over Npgsql.
// SQL Server's multiple active result sets let the code start a command (a lazy load, a second query) while the rows of
// another are still being read; a PostgreSQL connection runs one command at a time. This reader takes every result of
// an Npgsql reader at once (names, field types, rows) and closes it, so the connection is free while the rows are read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Npgsql
{
    internal sealed class NpgsqlBufferedDataReader : DbDataReader
    {
        private sealed class Result
        {
            public string[] Names;
            public Type[] Types;
            public string[] TypeNames;
            public readonly List<object[]> Rows = new List<object[]>();
        }

        private readonly List<Result> _results = new List<Result>();
        private readonly int _recordsAffected;
        private int _result;
        private int _row = -1;
        private bool _closed;

        public NpgsqlBufferedDataReader(DbDataReader reader)
        {
            using (reader)
            {
                do
                {
                    var count = reader.FieldCount;
                    var result = new Result { Names = new string[count], Types = new Type[count], TypeNames = new string[count] };
                    for (var i = 0; i < count; i++)
                    {
                        result.Names[i] = reader.GetName(i);
                        result.Types[i] = reader.GetFieldType(i);
                        result.TypeNames[i] = reader.GetDataTypeName(i);
                    }
                    while (reader.Read())
                    {
                        var values = new object[count];
                        reader.GetValues(values);
                        result.Rows.Add(values);
                    }
                    _results.Add(result);
                } while (reader.NextResult());
                reader.Close();
                _recordsAffected = reader.RecordsAffected;
            }
        }

        private Result Current => _results[_result];

        private object[] Row => _row >= 0 && _row < Current.Rows.Count ? Current.Rows[_row] : throw new InvalidOperationException("No row is available");

        // Typed reads convert as Npgsql does between the numeric types (an int2 column read as Int32 and the like); a null
        // is no value of any type.
        private T Get<T>(int ordinal)
        {
            var value = GetValue(ordinal);
            if (value is DBNull) throw new InvalidCastException("Column '" + GetName(ordinal) + "' is null.");
            return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public override bool Read()
        {
            if (!_closed && _row + 1 < Current.Rows.Count)
            {
                _row++;
                return true;
            }
            _row = Current.Rows.Count;
            return false;
        }

        public override bool NextResult()
        {
            if (_closed || _result + 1 >= _results.Count) return false;
            _result++;
            _row = -1;
            return true;
        }

        public override void Close() => _closed = true;
        public override bool IsClosed => _closed;
        public override int Depth => 0;
        public override int RecordsAffected => _recordsAffected;
        public override int FieldCount => Current.Names.Length;
        public override bool HasRows => Current.Rows.Count > 0;
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));
        public override string GetName(int ordinal) => Current.Names[ordinal];
        public override Type GetFieldType(int ordinal) => Current.Types[ordinal];
        public override string GetDataTypeName(int ordinal) => Current.TypeNames[ordinal];
        /// <summary>
        /// This stub throws NotSupportedException here, unlike Npgsql's own data reader, whose
        /// GetSchemaTable returns a DataTable describing the columns.
        /// </summary>
        public override DataTable GetSchemaTable() => throw new NotSupportedException("The buffered result keeps no schema table");
        public override IEnumerator GetEnumerator() => new DbEnumerator(this);

        public override int GetOrdinal(string name)
        {
            var ordinal = Array.IndexOf(Current.Names, name);
            if (ordinal < 0) ordinal = Array.FindIndex(Current.Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return ordinal >= 0 ? ordinal : throw new IndexOutOfRangeException("Field not found in row: " + name);
        }

        public override object GetValue(int ordinal) => Row[ordinal];
        public override bool IsDBNull(int ordinal) => Row[ordinal] is DBNull;

        public override int GetValues(object[] values)
        {
            var count = Math.Min(values.Length, FieldCount);
            Array.Copy(Row, values, count);
            return count;
        }

        public override bool GetBoolean(int ordinal) => Get<bool>(ordinal);
        public override byte GetByte(int ordinal) => Get<byte>(ordinal);
        public override char GetChar(int ordinal) => Get<char>(ordinal);
        public override DateTime GetDateTime(int ordinal) => Get<DateTime>(ordinal);
        public override decimal GetDecimal(int ordinal) => Get<decimal>(ordinal);
        public override double GetDouble(int ordinal) => Get<double>(ordinal);
        public override float GetFloat(int ordinal) => Get<float>(ordinal);
        public override Guid GetGuid(int ordinal) => Get<Guid>(ordinal);
        public override short GetInt16(int ordinal) => Get<short>(ordinal);
        public override int GetInt32(int ordinal) => Get<int>(ordinal);
        public override long GetInt64(int ordinal) => Get<long>(ordinal);
        public override string GetString(int ordinal) => Get<string>(ordinal);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) =>
            Copy((byte[])GetValue(ordinal), dataOffset, buffer, bufferOffset, length);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) =>
            Copy(GetString(ordinal).ToCharArray(), dataOffset, buffer, bufferOffset, length);

        private static long Copy<T>(T[] data, long dataOffset, T[] buffer, int bufferOffset, int length)
        {
            if (buffer == null) return data.Length;
            var count = (int)Math.Max(0, Math.Min(length, data.Length - dataOffset));
            Array.Copy(data, dataOffset, buffer, bufferOffset, count);
            return count;
        }
    }
}
