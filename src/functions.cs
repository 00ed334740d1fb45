/*
 * Helpers for building SQL Server connection strings, copying files, making compact timestamps and
 * storing a DataTable as encrypted XML. The two XML methods work as a pair. The saver writes a
 * text copy of the table with each non-empty cell passed through External.Cryptography.Encrypt and
 * the schema embedded. The loader reads that file and runs each non-empty cell through
 * External.Cryptography.Decrypt. The helpers share no state, and the XML pair reports failure
 * through its return value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using Microsoft.Win32;

namespace MibeVik
{
    public static class functions
    {
        public static string GetConnectionString(string username, string password, string server, string database)
        {
            // Null arguments become empty strings. Pooling is off, so each connection opened from
            // this string is a new physical one, and PersistSecurityInfo false keeps the password
            // out of an opened connection's ConnectionString.
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = server ?? string.Empty;
            builder.ApplicationName = "SqlInstantBackup";
            builder.InitialCatalog = database ?? string.Empty;
            builder.PersistSecurityInfo = false;
            builder.Pooling = false;
            builder.UserID = username ?? string.Empty;
            builder.Password = password ?? string.Empty;
            return builder.ConnectionString;
        }

        public static bool FileCopy(string SourcePathAndFilename, string DestinationPathAndFilename)
        {
            System.IO.FileInfo file = new System.IO.FileInfo(SourcePathAndFilename);
            // Overwrite is true, so an existing destination is replaced; a missing source makes
            // CopyTo throw, and nothing here catches it.
            file.CopyTo(DestinationPathAndFilename, true);
            // Verify the destination file now exists
            System.IO.FileInfo fileDestination = new System.IO.FileInfo(DestinationPathAndFilename);

            return fileDestination.Exists;
            
        }
        public static string GetCurrentTimeStamp()
        {
            System.DateTime dtActive = System.DateTime.Now;
            // Each field after the year is padded to two digits (yyyyMMddHHmmss), so different
            // moments give different text of one length.
            return (
                dtActive.Year.ToString() + 
                dtActive.Month.ToString("00") +
                dtActive.Day.ToString("00") +
                dtActive.Hour.ToString("00") +
                dtActive.Minute.ToString("00") +
                dtActive.Second.ToString("00")
                );
        }
        //---------------------------------------------------------------------
        public static bool DataTableSaveXmlEncrypted(string OutputFileName, DataTable dtOriginal, string TableName = "Table1")
        {
            // Any exception, such as from a null table or an unwritable path, is caught and
            // becomes false.
            try
            {
                // Encrypt the data table, and save it to XML file
                
                // Every column of the copy holds text, so the encrypted text fits columns of any
                // type; each value is copied in as its ToString() text.
                DataTable dtBackup = dtOriginal.Clone();
                foreach (DataColumn column in dtBackup.Columns)
                {
                    column.DataType = typeof(string);
                }
                foreach (DataRow dataRow in dtOriginal.Rows)
                {
                    dtBackup.ImportRow(dataRow);
                }
                dtBackup.TableName = TableName;

                for (int row = 0; row < dtBackup.Rows.Count; row++)
                {
                    for (int col = 0; col < dtBackup.Columns.Count; col++)
                    {
                        // DBNull and empty text both give an empty string here, so such cells stay
                        // blank and are never encrypted; the loader skips them the same way.
                        if (dtBackup.Rows[row][col].ToString().Length > 0)
                        {
                            dtBackup.Rows[row][col] =
                                External.Cryptography.Encrypt(dtBackup.Rows[row][col].ToString());
                        }
                    }
                }
                dtBackup.AcceptChanges();

                if (File.Exists(OutputFileName))
                {
                    File.Delete(OutputFileName);
                }
                // WriteSchema stores the all-string column definitions and the table name beside
                // the data, so ReadXml in the loader can rebuild the columns without a predefined
                // table.
                dtBackup.WriteXml(OutputFileName, XmlWriteMode.WriteSchema);

                return true;
            }
            catch
            {
                return false;
            }
           
        }

        public static DataTable DataTableLoadXmlEncrypted(string FilePathAndName)
        {
            // A missing file returns this empty table, not null; null comes back only when reading
            // or decrypting throws.
            DataTable dtResult = new DataTable();
            try
            {

                //  Load the data into a datatable from XMl, and decrypt it
                if (File.Exists(FilePathAndName))
                {
                    dtResult.ReadXml(FilePathAndName);
                    dtResult.AcceptChanges();

                    for (int row = 0; row < dtResult.Rows.Count; row++)
                    {
                        for (int col = 0; col < dtResult.Columns.Count; col++)
                        {
                            // The saved schema makes every column text, so decrypted values stay
                            // strings and any conversion back to the source types is left to the
                            // caller.
                            if (dtResult.Rows[row][col].ToString().Length > 0)
                            {
                                dtResult.Rows[row][col] =
                                    External.Cryptography.Decrypt(dtResult.Rows[row][col].ToString());
                            }
                        }
                    }
                    dtResult.AcceptChanges();
                }
                


            }
            catch
            {
                dtResult = null;
            }

            return dtResult;
        }

        public static string EnsureBackSlash(string dir)
        {
            // Adds a backslash only when missing, so "C:\Data" and "C:\Data\" both give
            // "C:\Data\"; a null dir throws.
            return dir.EndsWith("\\") ? dir : dir + "\\";
        }

    }
}
