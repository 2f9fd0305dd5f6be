/*
 * Opens the program's SQLite database files by relative name, so the current directory decides
 * where they live. getdata builds the main database from the schema file beside the assembly the
 * first time, and getdata2 points at a second file.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Reflection;

namespace KasaDefterim
{
    class SqliteConnections
    {
        public static SQLiteConnection getdata()
        {
            // Checked before the connection is built, because the schema must run only when the
            // file is new.
            bool yeni = !File.Exists("KasaDefterim.db");
            SQLiteConnection conn = new SQLiteConnection("Data Source=KasaDefterim.db");
            if (yeni)
            {
                String sema = File.ReadAllText(Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "KasaDefterim.sql"));
                conn.Open();
                SQLiteCommand Command = new SQLiteCommand(sema, conn);
                Command.ExecuteNonQuery();
                conn.Close();
            }
            // Always returned closed, so callers must Open it themselves.
            return conn;
        }
        public static SQLiteConnection getdata2()
        {
            return new SQLiteConnection("Data Source=KasaDefterimEski.db");
        }
    }
}
