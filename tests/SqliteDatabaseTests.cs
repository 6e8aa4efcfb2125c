/*
 * Tests the database class's failure paths, where each failed call should show one alert and
 * return false or an empty table. A helper closes message boxes from a timer and collects their
 * text. One test injects its own connection by reflection to check that the file is released after
 * failing statements.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class SqliteDatabaseTests
{
    // Runs the call while a timer closes each form that it shows; returns their messages, read from
    // the field where Mono's MessageBox keeps its text.
    private static List<string> Alerts(Action call)
    {
        List<string> shown = new List<string>();
        Timer timer = new Timer();
        timer.Interval = 200;
        // The modal loop of a message box keeps processing timer ticks, so this handler can close
        // the box and let the call return.
        timer.Tick += delegate
        {
            // Copied to an array first, since closing a form changes Application.OpenForms during
            // enumeration.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                shown.Add((string)text.GetValue(form));
                form.Close();
            }
        };
        timer.Start();
        try
        {
            call();
        }
        finally
        {
            // Disposed even when the call throws, so no stray ticks close forms in later tests.
            timer.Dispose();
        }
        return shown;
    }

    [Fact]
    public void OpenMethodsShowTheFailureAndReturnFalse()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "old content");
        SqliteDatabase database = new SqliteDatabase();
        bool created = true, opened = true;
        Assert.Contains("1242483270", Assert.Single(Alerts(() => created = database.CreateDatabase(path))));
        Assert.False(created);
        // The old content is gone, so the file was emptied before creation failed.
        Assert.Equal(0, new FileInfo(path).Length);
        Assert.Contains("1242484100", Assert.Single(Alerts(() => opened = database.OpenConnection(path))));
        Assert.False(opened);
        File.Delete(path);
    }

    [Fact]
    public void QueriesWithoutAConnectionShowTheFailure()
    {
        SqliteDatabase database = new SqliteDatabase();
        bool executed = true;
        DataTable table = null;
        Assert.NotEmpty(Assert.Single(Alerts(() => executed = database.ExecuteNonQuery("CREATE TABLE Items (Name TEXT)"))));
        Assert.False(executed);
        Assert.NotEmpty(Assert.Single(Alerts(() => table = database.ExecuteQuery("SELECT 1"))));
        // On failure the query gives an empty table rather than null.
        Assert.Equal(0, table.Rows.Count);
    }

    // The hidden connection string can't be had here, so the test hands the class a plain connection.
    [Fact]
    public void FailedStatementsReleaseTheFile()
    {
        string path = Path.GetTempFileName();
        SqliteDatabase database = new SqliteDatabase();
        SQLiteConnection connection = new SQLiteConnection("Data Source=" + path + ";Pooling=False");
        connection.Open();
        typeof(SqliteDatabase).GetField("connection", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(database, connection);
        Assert.True(database.ExecuteNonQuery("CREATE TABLE Items (Id INTEGER PRIMARY KEY); INSERT INTO Items VALUES (1)"));
        bool executed = true;
        DataTable table = null;
        // The repeated primary key breaks the table's constraint.
        Assert.Single(Alerts(() => executed = database.ExecuteNonQuery("INSERT INTO Items VALUES (1)")));
        Assert.False(executed);
        // SQLite's abs overflows on the smallest 64-bit integer, so the query fails after its
        // first row, which stays in the table.
        Assert.Single(Alerts(() => table = database.ExecuteQuery("SELECT Id FROM Items UNION ALL SELECT abs(-9223372036854775808)")));
        Assert.Equal(1, table.Rows.Count);
        database.CloseConnection();
        // Lists this process's open file descriptors; with pooling off, a released file no longer
        // appears there.
        Process files = Process.Start(new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd") { RedirectStandardOutput = true, UseShellExecute = false });
        Assert.DoesNotContain(path, files.StandardOutput.ReadToEnd());
        files.WaitForExit();
        File.Delete(path);
    }
}
