using System.Collections.Generic;
using System.Globalization;

namespace Util
{
    /// <summary>
    /// One row of a CTxtParser table; values are looked up by column name.
    /// </summary>
    public class CTxtRow
    {
        private Dictionary<string, int> m_Columns;
        private string[] m_Cells;

        public CTxtRow(Dictionary<string, int> Columns, string[] Cells)
        {
            m_Columns = Columns;
            m_Cells = Cells;
        }

        // A row shorter than the header (trailing tabs dropped) reads empty cells.
        public string ToS(string ColumnName)
        {
            int idx = m_Columns[ColumnName];
            if (idx >= m_Cells.Length)
                return string.Empty;
            return m_Cells[idx];
        }

        public ushort ToUI16(string ColumnName)
        {
            return ushort.Parse(ToS(ColumnName).Trim(), CultureInfo.InvariantCulture);
        }

        public uint ToUI32(string ColumnName)
        {
            return uint.Parse(ToS(ColumnName).Trim(), CultureInfo.InvariantCulture);
        }

        public byte ToByte(string ColumnName)
        {
            return byte.Parse(ToS(ColumnName).Trim(), CultureInfo.InvariantCulture);
        }

        public float ToF(string ColumnName)
        {
            return float.Parse(ToS(ColumnName).Trim(), CultureInfo.InvariantCulture);
        }
    }
}
