using System;
using System.Collections.Generic;
using System.Data;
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
        timer.Tick += delegate
        {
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
        Assert.NotEmpty(Assert.Single(Alerts(() => executed = database.ExecuteNonQuery2("CREATE TABLE Items (Name TEXT)"))));
        Assert.False(executed);
        Assert.NotEmpty(Assert.Single(Alerts(() => table = database.ExecuteQuery("SELECT 1"))));
        Assert.Equal(0, table.Rows.Count);
    }
}
