/*
 * Wraps one SQLite connection and an optional transaction for a password-protected database file.
 * CreateDatabase makes the file, sets its password and closes it, and OpenConnection must run
 * before commands, queries or transactions, which all share the stored connection. Create, open
 * and execute errors go to AlertHandler and come back as false or a possibly empty table.
 */
using System;
using System.Data;
using System.Data.SQLite;

public sealed class SqliteDatabase
{
    private SQLiteConnection connection = null;

    private SQLiteTransaction transaction = null;

    public bool CreateDatabase(string path)
    {
        try
        {
            SQLiteConnection.CreateFile(path);
            connection = new SQLiteConnection();
            connection.ConnectionString = StringResolver.DecodeString(1242483270) + path;
            connection.Open();
            // OpenConnection supplies the same decoded value, so the file only reopens while these
            // two match.
            connection.ChangePassword(StringResolver.DecodeString(1242484139));
            connection.Close();
            return true;
        }
        catch (Exception ex)
        {
            AlertHandler.Show(ex);
        }
        return false;
    }

    public bool OpenConnection(string path)
    {
        try
        {
            this.connection = new SQLiteConnection();
            // The path fills placeholder 0 and the password placeholder 1.
            connection.ConnectionString = string.Format(StringResolver.DecodeString(1242484100), path, StringResolver.DecodeString(1242484139));
            connection.Open();
            return true;
        }
        catch (Exception ex)
        {
            AlertHandler.Show(ex);
        }
        return false;
    }

    public void CloseConnection()
    {
        try
        {
            // A close that throws, including before any connection exists, is silently ignored.
            connection.Close();
        }
        catch
        {
        }
    }

    public SQLiteCommand CreateCommand(string sql)
    {
        // The caller owns and disposes the returned command.
        return new SQLiteCommand(sql, connection);
    }

    public void BeginTransaction()
    {
        transaction = connection.BeginTransaction();
    }

    public void CommitTransaction()
    {
        // BeginTransaction must come first, and the field keeps the disposed transaction until the
        // next one.
        transaction.Commit();
        transaction.Dispose();
    }

    public bool ExecuteNonQuery(string sql)
    {
        try
        {
            using (SQLiteCommand command = new SQLiteCommand(sql, connection))
            {
                command.ExecuteNonQuery();
            }
            return true;
        }
        catch (Exception ex)
        {
            AlertHandler.Show(ex);
        }
        return false;
    }

    public DataTable ExecuteQuery(string sql)
    {
        DataTable dataTable = new DataTable();
        try
        {
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(sql, connection))
            {
                adapter.Fill(dataTable);
            }
        }
        catch (Exception ex)
        {
            AlertHandler.Show(ex);
        }
        // An empty table can mean no rows or an error already shown.
        return dataTable;
    }
}
