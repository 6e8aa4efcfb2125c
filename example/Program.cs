/*
 * Runs the library end to end: prints the arguments in shuffled order, asks for a save path,
 * creates and opens a database there, stores each argument in one transaction, reads them back and
 * prints them, then prints a chosen open path or "cancelled".
 */
using System;
using System.Data;
using System.Data.SQLite;

/// <summary>
/// Uses each public call of the library as a caller would.
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        Console.WriteLine(string.Join(" ", args.Shuffle(new Random())));
        string path = FileDialogs.ShowSaveDialog("New database");
        SqliteDatabase database = new SqliteDatabase();
        // A null path from a cancelled dialog skips all database work, and the && order keeps
        // opening from running when creation fails.
        if (path != null && database.CreateDatabase(path) && database.OpenConnection(path))
        {
            database.ExecuteNonQuery("CREATE TABLE Arguments (Value TEXT)");
            database.BeginTransaction();
            foreach (string argument in args)
            {
                SQLiteCommand command = database.CreateCommand("INSERT INTO Arguments (Value) VALUES (@value)");
                command.Parameters.AddWithValue("@value", argument);
                command.ExecuteNonQuery();
                command.Dispose();
            }
            database.CommitTransaction();
            foreach (DataRow row in database.ExecuteQuery("SELECT Value FROM Arguments").Rows)
            {
                Console.WriteLine(row[0]);
            }
            database.CloseConnection();
        }
        Console.WriteLine(FileDialogs.ShowOpenDialog("Open file") ?? "cancelled");
    }
}
