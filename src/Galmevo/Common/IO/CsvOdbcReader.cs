using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.IO;
using System.Text;
using Galmevo.Common.Utilities;

namespace Galmevo.Common.IO
{
    /// <summary>
    /// Reads a CSV file through the ODBC text driver into a typed DataTable whose columns decide
    /// what is selected.
    /// </summary>
    public static class CsvOdbcReader
    {
        //odbc do not allow you to directly specify the delimiter character;
        //To quote the page of link:
        //http://support.microsoft.com/default.aspx?kbid=269075
        //Schema.ini File (Text File Driver)
        //The format of the ODBC text driver for a text file can be customized by providing a Schema.ini text file.
        //For more information, see Schema.ini File (Text File Driver).
        //In it we can overwrite the setting of CharacterSet,ColNameHeader,Delimited,Format.(and also already in registry key)
        //
        //为什么不能通过连接字符串指定分隔符？
        //In a Microsoft Jet database provider connection string,
        //the characters ";", "!" and "|" (along with a few others) are treated specially and you cannot use
        //them within a quoted string in the connection string.
        //And since the ODBC text driver connects to the directory with a URI, it's actually a Microsoft Jet connection.
        public static T Read<T>(string filePath) where T : DataTable, new()
        {
            T dt = new T();
            using (OdbcConnection conn = new OdbcConnection())
            {

                // The driver connects to the file's directory, not the file; the file itself
                // becomes the table name in the query.
                OdbcConnectionStringBuilder sb = new OdbcConnectionStringBuilder()
                {
                    {"Driver","Microsoft Text Driver (*.txt; *.csv)"},
                    {"Dbq",new FileInfo(filePath).DirectoryName},
                    {"Extensions","asc,csv,tab,txt"},
                };
                conn.ConnectionString = sb.ToString();
                conn.Open();
                using (OdbcDataAdapter ad = new OdbcDataAdapter())
                {
                    // Only columns already defined on T are selected, in their order, e.g. columns
                    // A and B on data.csv give "select [A], [B] from [data.csv]". A table type
                    // with no columns produces "select [] from ...".
                    ad.SelectCommand = new OdbcCommand()
                    {
                        Connection = conn,
                        CommandText = new StringBuilder().Append("select [")
                            .AppendCollection(dt.Columns.Cast<DataColumn>(), "], [", c => c.ColumnName)
                            .Append("] from [").Append(new FileInfo(filePath).Name).Append("]")
                            .ToString()
                    };
                    // Fill opens and closes nothing itself here because the connection is already
                    // open; it is disposed with the using block.
                    ad.Fill(dt);
                }

            }
            return dt;
        }
    }
}
