/*
 * Wraps one SQLite file behind a connection string that is fixed in the constructor, and every
 * call opens its own connection, runs one command and disposes both. Arguments reach SQL only as
 * @p0, @p1 and so on, built by CreateCommand, with null sent as DBNull and enums as their integer
 * value. Query turns rows into new T objects by matching column names to public properties or
 * fields, ignoring case, and the public Select methods are thin wrappers over Query and Scalar.
 * The schema script runs only when the file did not exist beforehand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace SQLiteWrapHelper
{
    /// <summary>
    /// 프로그램 데이터베이스(SQLite) 접근 도우미
    /// 빈 경로는 실행 폴더의 _data\RagDoram.db 를 열고, 파일이 없으면 _data\schema.sql 로 만든다
    /// </summary>
    public partial class SQLiteWrapHelper
    {
        public const string DEFAULT_DB_FILE = "RagDoram.db";
        public const string SCHEMA_FILE = "schema.sql";

        /// <summary>
        /// Set once here; each Open call builds a fresh connection from it, so no connection is
        /// shared between calls.
        /// </summary>
        private readonly string connectionString;

        public SQLiteWrapHelper(string dbPath)
        {
            // Resolved from the executable's folder, so it does not depend on the working
            // directory; the schema file is always read from here, even when dbPath points
            // somewhere else.
            string dataDir = Path.Combine(AppContext.BaseDirectory, "_data");
            if (string.IsNullOrEmpty(dbPath))
                dbPath = Path.Combine(dataDir, DEFAULT_DB_FILE);
            // Checked before any connection is opened, because opening one creates an empty file
            // and the schema would then never run.
            bool bCreate = !File.Exists(dbPath);
            if (bCreate)
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dbPath)));
            connectionString = new SqliteConnectionStringBuilder { DataSource = dbPath }.ToString();
            // The whole schema text is sent as the text of a single command.
            if (bCreate)
                ExecuteQuery(File.ReadAllText(Path.Combine(dataDir, SCHEMA_FILE)));
        }

        /// <summary>
        /// The caller owns the returned open connection and must dispose it.
        /// </summary>
        private SqliteConnection Open()
        {
            var conn = new SqliteConnection(connectionString);
            conn.Open();
            return conn;
        }

        private static SqliteCommand CreateCommand(SqliteConnection conn, string sql, object[] args)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // 인자는 @p0, @p1 ... 순서로 전달한다
            for (int i = 0; args != null && i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, ToDbValue(args[i]));
            return cmd;
        }

        /// <summary>
        /// Enums are stored as Int64, and ConvertTo turns them back with Enum.ToObject when rows
        /// are read.
        /// </summary>
        private static object ToDbValue(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is Enum) return Convert.ToInt64(value);
            return value;
        }

        /// <summary>
        /// 쿼리를 실행하고 영향을 받은 행의 수를 반환한다
        /// </summary>
        public int ExecuteQuery(string sql)
        {
            // No arguments are passed, so the sql must not contain @p placeholders.
            return Execute(sql);
        }

        protected int Execute(string sql, params object[] args)
        {
            using (var conn = Open())
            using (var cmd = CreateCommand(conn, sql, args))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 첫 행의 첫 열 값 (COUNT(*) 등), 없으면 0
        /// </summary>
        public int SelectInstanceByScalar(string sql)
        {
            return Scalar(sql);
        }

        public int SelectDataCount(string sql)
        {
            return Scalar(sql);
        }

        public int SelectInstanceCount(string sql)
        {
            return Scalar(sql);
        }

        protected int Scalar(string sql, params object[] args)
        {
            using (var conn = Open())
            using (var cmd = CreateCommand(conn, sql, args))
            {
                // ExecuteScalar gives null when there is no row and DBNull when the value is NULL,
                // and both become 0; COUNT(*) arrives as Int64, for example 37, and is narrowed to
                // 37.
                object result = cmd.ExecuteScalar();
                return (result == null || result is DBNull) ? 0 : Convert.ToInt32(result);
            }
        }

        public ObservableCollection<T> SelectInstance<T>(string sql) where T : new()
        {
            // A copy of the rows, made so that WPF bindings see later Add and Remove calls.
            return new ObservableCollection<T>(Query<T>(sql));
        }

        /// <summary>
        /// 테이블의 모든 행
        /// </summary>
        public List<T> SelectAllInstance<T>(string table) where T : new()
        {
            // The table name is joined into the SQL text as given.
            return Query<T>("SELECT * FROM " + table);
        }

        public List<T> SelectInstanceByPaging<T>(string sql) where T : new()
        {
            return Query<T>(sql);
        }

        /// <summary>
        /// 결과 행을 열 이름과 같은 이름의 멤버(속성 또는 필드)에 채워 T 목록으로 반환한다
        /// </summary>
        protected List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            var list = new List<T>();
            using (var conn = Open())
            using (var cmd = CreateCommand(conn, sql, args))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    T item = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // NULL columns are skipped, so the member keeps the value that new T()
                        // gave it.
                        if (reader.IsDBNull(i))
                            continue;
                        // Columns with no matching member are ignored by SetMember.
                        SetMember(item, reader.GetName(i), reader.GetValue(i));
                    }
                    list.Add(item);
                }
            }
            return list;
        }

        private static void SetMember(object target, string name, object value)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            Type type = target.GetType();
            // A writable property takes precedence; a missing or read-only property falls through
            // to a field with the same name.
            PropertyInfo prop = type.GetProperty(name, flags);
            if (prop != null && prop.CanWrite)
            {
                prop.SetValue(target, ConvertTo(value, prop.PropertyType));
                return;
            }
            FieldInfo field = type.GetField(name, flags);
            if (field != null)
                field.SetValue(target, ConvertTo(value, field.FieldType));
        }

        private static object ConvertTo(object value, Type type)
        {
            // Unwraps nullable types, so an int? member receives an int.
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum)
                return Enum.ToObject(type, Convert.ToInt64(value));
            if (type == typeof(string))
                return Convert.ToString(value);
            // Covers the remaining numeric cases; for example, an Int64 501 read from ItemID
            // becomes a uint 501.
            return Convert.ChangeType(value, type);
        }
    }
}
