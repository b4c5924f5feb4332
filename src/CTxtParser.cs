/*
 * Splits each non-empty line of the reader at Separator. The first such line maps trimmed column
 * names to their positions, and each later line becomes a CTxtRow sharing that one map. Blank or
 * whitespace-only lines are skipped anywhere in the input; a header with no rows gives Count 0.
 */
using System.Collections.Generic;
using System.IO;

namespace Util
{
    /// <summary>
    /// Reads a separated text table: the first non-empty line names the columns, each further
    /// non-empty line is one row.
    /// </summary>
    public class CTxtParser
    {
        private List<CTxtRow> m_Rows = new List<CTxtRow>();

        public CTxtParser(StreamReader Reader, char Separator)
        {
            Dictionary<string, int> columns = null;
            string line;
            while ((line = Reader.ReadLine()) != null)
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;

                string[] cells = line.Split(Separator);
                if (columns == null)
                {
                    columns = new Dictionary<string, int>();
                    for (int i = 0; i < cells.Length; ++i)
                        columns[cells[i].Trim()] = i;
                    continue;
                }
                m_Rows.Add(new CTxtRow(columns, cells));
            }
        }

        public int Count
        {
            get { return m_Rows.Count; }
        }

        public CTxtRow this[int Index]
        {
            get { return m_Rows[Index]; }
        }
    }
}
