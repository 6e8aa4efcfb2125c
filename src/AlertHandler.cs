using System;
using System.Windows.Forms;

/// <summary>
/// Reports a caught exception to the user.
/// </summary>
internal static class AlertHandler
{
    public static void Show(Exception ex)
    {
        MessageBox.Show(ex.Message);
    }
}
