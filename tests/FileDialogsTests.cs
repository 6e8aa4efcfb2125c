/*
 * Runs the example program under mono as a child process and answers both of its dialogs through
 * standard input, then checks what it prints.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

public class FileDialogsTests
{
    [Fact]
    public void ExampleTakesTheTypedPathAndAnEmptyAnswerCancels()
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "Example.exe one two");
        start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
        start.UseShellExecute = false;
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        using (Process process = Process.Start(start))
        {
            // An empty answer cancels the save dialog; a database path would stop at an alert.
            process.StandardInput.Write("\n/tmp/chosen.txt\n");
            process.StandardInput.Close();
            // A hung child is killed after thirty seconds so that the read below still ends.
            if (!process.WaitForExit(30000))
            {
                process.Kill();
            }
            string[] lines = process.StandardOutput.ReadToEnd().Split('\n');
            // The first line holds the shuffled arguments, so they are sorted before the
            // comparison.
            Assert.Equal(new[] { "one", "two" }, lines[0].Split(' ').OrderBy(word => word));
            // Each dialog prints its title and a colon as a prompt on the same line, and the
            // second answer follows.
            Assert.Equal("New database: Open file: /tmp/chosen.txt", lines[1]);
        }
    }
}
