/*
 * Helpers that move data between ADO.NET readers and data sets: one copies a reader's rows into a
 * new table, the other appends one set's first table to another's.
 */
using System.Data;

namespace EOffice.Components
{
    /// <summary>
    /// 数据集处理
    /// </summary>
    public class DbTools
    {
        /// <summary>
        /// 把DataReader读成DataTable，读完后关闭DataReader
        /// </summary>
        public static DataTable ConvertDataReaderToDataTable(IDataReader reader)
        {
            DataTable table = new DataTable();
            try
            {
                // Column names and types come from the reader's schema, so the table mirrors the
                // result set.
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));
                // One buffer is reused for every row; Rows.Add copies its values into a new row
                // each time.
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }
            finally
            {
                // The reader is closed even when reading throws.
                reader.Close();
            }
            return table;
        }

        /// <summary>
        /// 把第二个数据集第一张表的行并入第一个数据集的第一张表
        /// </summary>
        public static DataSet CombineDataSet(DataSet first, DataSet second)
        {
            // The first set is changed in place and also returned; the rows are copied from the
            // second set.
            foreach (DataRow row in second.Tables[0].Rows)
                first.Tables[0].ImportRow(row);
            return first;
        }
    }
}
