/*
 * Uses xUnit to test the static helpers of functions: the keys of the built connection string,
 * file copy over an existing file, the timestamp format, the encrypted XML round trip of a table,
 * and trailing-backslash handling. Each test works on its own temporary files or values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using MibeVik;
using Xunit;

public class FunctionsTests
{
    [Fact]
    public void GetConnectionStringSetsEachKey()
    {
        var builder = new SqlConnectionStringBuilder(functions.GetConnectionString("sa", "secret", "db1", "Sales"));
        Assert.Equal("db1", builder.DataSource);
        Assert.Equal("Sales", builder.InitialCatalog);
        Assert.Equal("sa", builder.UserID);
        Assert.Equal("secret", builder.Password);
        Assert.Equal("SqlInstantBackup", builder.ApplicationName);
        Assert.False(builder.Pooling);
        Assert.False(builder.PersistSecurityInfo);

        // Null arguments give empty values instead of failing.
        builder = new SqlConnectionStringBuilder(functions.GetConnectionString(null, null, null, null));
        Assert.Equal("", builder.DataSource + builder.InitialCatalog + builder.UserID + builder.Password);
    }

    [Fact]
    public void FileCopyOverwritesAndThrowsOnMissingSource()
    {
        string source = Path.GetTempFileName(), destination = Path.GetTempFileName();
        File.WriteAllText(source, "new");
        File.WriteAllText(destination, "old");
        Assert.True(functions.FileCopy(source, destination));
        Assert.Equal("new", File.ReadAllText(destination));
        // A missing source surfaces as an IOException instead of a false result.
        Assert.ThrowsAny<IOException>(() => functions.FileCopy(source + ".missing", destination));
    }

    [Fact]
    public void GetCurrentTimeStampIsFourteenDigitsOfNow()
    {
        DateTime before = DateTime.Now;
        string stamp = functions.GetCurrentTimeStamp();
        DateTime after = DateTime.Now;
        Assert.Matches("^[0-9]{14}$", stamp);
        DateTime moment = DateTime.ParseExact(stamp, "yyyyMMddHHmmss", null);
        // The lower bound drops the sub-second ticks of before, because the stamp holds whole
        // seconds; for example, 10:00:05.7 becomes 10:00:05.
        Assert.InRange(moment, before.AddTicks(-before.Ticks % TimeSpan.TicksPerSecond), after);
    }

    [Fact]
    public void DataTableSavesEncryptedAndLoadsBack()
    {
        var table = new DataTable();
        table.Columns.Add("Server");
        table.Columns.Add("Password");
        table.Columns.Add("Port", typeof(int));
        table.Rows.Add("db.one", "pass.word", 1433);
        table.Rows.Add("db.two", "", DBNull.Value);
        // The rows cover a filled value, an empty string and DBNull, across the text and int
        // columns.
        table.Rows.Add("db.three", DBNull.Value, 1434);
        string file = Path.GetTempFileName();

        Assert.True(functions.DataTableSaveXmlEncrypted(file, table));
        string xml = File.ReadAllText(file);
        // None of the plain values may appear in the saved file, which shows each cell was written
        // encrypted.
        foreach (string value in new[] { "db.one", "db.two", "db.three", "pass.word", "1433" })
            Assert.DoesNotContain(value, xml);

        DataTable loaded = functions.DataTableLoadXmlEncrypted(file);
        Assert.Equal(3, loaded.Rows.Count);
        for (int row = 0; row < 3; row++)
            for (int col = 0; col < 3; col++)
                Assert.Equal(table.Rows[row][col].ToString(), loaded.Rows[row][col].ToString());

        Assert.False(functions.DataTableSaveXmlEncrypted(file, null));
        // The failure cases differ: a null table saves false, a missing file loads an empty table,
        // and unreadable XML loads null.
        Assert.Equal(0, functions.DataTableLoadXmlEncrypted(file + ".missing").Rows.Count);
        File.WriteAllText(file, "not xml");
        Assert.Null(functions.DataTableLoadXmlEncrypted(file));
    }

    [Fact]
    public void EnsureBackSlashAddsOnlyOne()
    {
        Assert.Equal(@"C:\backup\", functions.EnsureBackSlash(@"C:\backup"));
        Assert.Equal(@"C:\backup\", functions.EnsureBackSlash(@"C:\backup\"));
    }
}
