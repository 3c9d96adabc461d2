/*
 * Gives each test its own SQLite file in the temp folder, opened through SQLiteWrapHelper. Dispose
 * clears the connection pools and then deletes the file.
 */
using System;
using System.IO;

namespace RagDoram.Tests
{
    /// <summary>
    /// 테스트마다 새 데이터베이스 파일 (프로그램의 schema.sql 로 만들어진다)
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ragdoram-test-" + Guid.NewGuid() + ".db");

        public SQLiteWrapHelper.SQLiteWrapHelper Db { get; }

        public TestDatabase()
        {
            Db = new SQLiteWrapHelper.SQLiteWrapHelper(Path);
        }

        public void Dispose()
        {
            // Pooled connections can keep the file open, and Windows refuses to delete an open
            // file, so the pools must be cleared before File.Delete.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(Path);
        }
    }
}
