using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Lectura de los CSV de las listas del SAT.
    /// </summary>
    public class CLS_Excel
    {
        /// <summary>
        /// Todas las filas del CSV (la primera es el encabezado) en columnas por posición; los
        /// campos entre comillas pueden llevar comas y comillas dobles.
        /// </summary>
        public static DataTable GetCSVFile69NewLocal(string CSVPath)
        {
            DataTable dt = new DataTable();
            foreach (string Linea in File.ReadAllLines(CSVPath, Encoding.UTF8))
            {
                if (Linea.Trim() == "") continue;
                List<string> Campos = new List<string>();
                StringBuilder Campo = new StringBuilder();
                bool Comillas = false;
                for (int i = 0; i < Linea.Length; i++)
                {
                    char c = Linea[i];
                    if (c == '"' && Comillas && i + 1 < Linea.Length && Linea[i + 1] == '"') { Campo.Append('"'); i++; }
                    else if (c == '"') Comillas = !Comillas;
                    else if (c == ',' && !Comillas) { Campos.Add(Campo.ToString()); Campo.Clear(); }
                    else Campo.Append(c);
                }
                Campos.Add(Campo.ToString());
                while (dt.Columns.Count < Campos.Count)
                    dt.Columns.Add("Column" + (dt.Columns.Count + 1));
                dt.Rows.Add(Campos.ToArray());
            }
            return dt;
        }
    }
}
