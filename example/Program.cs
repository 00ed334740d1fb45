/*
 * Checks for five arguments and prints a connection string built from them. It then saves the same
 * values as a one-row table to a timestamped encrypted XML file in the given folder, copies that
 * file to settings.xml, and loads the copy back to rebuild the string from the row. It ends by
 * running a form with a full-window glass overlay that prints the key messages reported by its
 * MessageEvent.
 */
using System;
using System.Data;
using System.Windows.Forms;
using MibeVik;

// A backup tool's use of MibeVik: its settings saved encrypted, copied and loaded back, then a glass
// overlay that reports the keys typed into its window.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        if (args.Length < 5)
        {
            Console.WriteLine("usage: Example SERVER DATABASE USER PASSWORD FOLDER");
            return;
        }
        // GetConnectionString takes the user and password first, then the server and database, so
        // the order differs from the command line.
        Console.WriteLine("GetConnectionString: " + functions.GetConnectionString(args[2], args[3], args[0], args[1]));

        DataTable settings = new DataTable();
        settings.Columns.Add("Server");
        settings.Columns.Add("Database");
        settings.Columns.Add("User");
        settings.Columns.Add("Password");
        settings.Rows.Add(args[0], args[1], args[2], args[3]);
        // EnsureBackSlash lets the folder be given with or without a trailing backslash before the
        // file names are appended.
        string folder = functions.EnsureBackSlash(args[4]);
        string saved = folder + "settings" + functions.GetCurrentTimeStamp() + ".xml";
        string copy = folder + "settings.xml";
        Console.WriteLine("DataTableSaveXmlEncrypted " + saved + ": " + functions.DataTableSaveXmlEncrypted(saved, settings));
        Console.WriteLine("FileCopy to " + copy + ": " + functions.FileCopy(saved, copy));

        DataTable loaded = functions.DataTableLoadXmlEncrypted(copy);
        Console.WriteLine("DataTableLoadXmlEncrypted " + copy + ": " + loaded.Rows.Count + " row(s)");
        DataRow row = loaded.Rows[0];
        Console.WriteLine("GetConnectionString of the loaded row: " + functions.GetConnectionString(
            row["User"].ToString(), row["Password"].ToString(), row["Server"].ToString(), row["Database"].ToString()));

        Form form = new Form { Text = "Type here; close the window to end" };
        glass overlay = new glass { Dock = DockStyle.Fill };
        // 0x102 is WM_CHAR, whose WParam is the character itself; other messages are printed as a
        // Keys value.
        overlay.MessageEvent += (object sender, ref Message oMsg, ref bool bOk) =>
            Console.WriteLine("key message 0x" + oMsg.Msg.ToString("X") + ": " + (oMsg.Msg == 0x102
                ? "'" + (char)oMsg.WParam.ToInt32() + "'" : ((Keys)oMsg.WParam.ToInt32()).ToString()));
        form.Controls.Add(overlay);
        form.Controls.Add(new TextBox());
        // Making the overlay the active control gives it focus, so key messages go to it rather
        // than to the text box.
        form.ActiveControl = overlay;
        Application.Run(form);
    }
}
