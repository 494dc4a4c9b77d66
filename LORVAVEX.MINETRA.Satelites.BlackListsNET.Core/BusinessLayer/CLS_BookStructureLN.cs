/*
 * Turns comma-separated field descriptors into template field collections and wraps them in book
 * structures. Campo writes a twelve-position descriptor, and GetFieldCollection splits each one
 * and sets position, type, size and flags. GetFieldCollectionLayout first builds descriptors from
 * a downloaded layout XML and then calls GetFieldCollection. GetBookStructure puts the collection
 * into an active book, and every GetBookStructure shown in these business classes ends in these
 * methods.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using static LORVAVEX.PROCNASA.GLOBAL;

    /// <summary>
    /// Arma las estructuras de book de BlackListsNET con el mismo formato de doce posiciones y la
    /// misma colocación que CLS_Articulo69BBis_BAL (nombre, descripción, tipo, longitud, oculto,
    /// obligatorio, campo base, multilínea, solo lectura, correo, valor por defecto, sección).
    /// </summary>
    internal static class CLS_BookStructureLN
    {
        /// <summary>Campo sencillo: tipo Texto, Fecha, Numero o SINO; longitud "0" sin longitud.</summary>
        public static string Campo(string Nombre, string Tipo, string Longitud)
        {
            // Example: Campo("RFC", "Texto", "50") gives "RFC,RFC,Texto,50,No,No,0,No,No,No,,E".
            // The name must not contain a comma, since GetFieldCollection splits on commas and
            // every later position would shift.
            return string.Format("{0},{0},{1},{2},No,No,0,No,No,No,,E", Nombre, Tipo, Longitud);
        }

        public static CLS_Template_Field_Collection GetFieldCollection(IEnumerable<string> FieldsStructure)
        {
            CLS_Template_Field_Collection FieldCollection = new CLS_Template_Field_Collection();
            // The first field lands at Y 25 with TabIndex 5, and each next one is 20 lower and 5
            // higher, so input order is form order.
            int CoordY = 5;
            int TabIdx = 0;
            foreach (string Field in FieldsStructure)
            {
                // A descriptor needs all twelve positions; with fewer, reading Fields[11] or an
                // earlier missing index throws.
                string[] Fields = Field.Split(',');
                CoordY = CoordY + 20;
                TabIdx = TabIdx + 5;
                CLS_Template_Fields TemplateField = new CLS_Template_Fields();
                TemplateField.Coord_X = 5;
                TemplateField.Coord_Y = CoordY;
                TemplateField.TabIndex = TabIdx;
                // Only the exact text Si sets a flag. Campo always writes No, so its fields are
                // visible, optional, single-line, editable and not e-mail.
                TemplateField.Hide = Fields[4] == "Si";
                TemplateField.isMandatory = Fields[5] == "Si";
                TemplateField.FieldName = Fields[0];
                TemplateField.Description = Fields[1];
                // A type that is not listed matches no case and sets no FieldType here. Numero
                // also clears Letter.
                switch (Fields[2])
                {
                    case "Texto": TemplateField.FieldType = "TEXTO"; break;
                    case "Clave": TemplateField.FieldType = "CLAVE"; break;
                    case "Numero": TemplateField.FieldType = "NUMERO"; TemplateField.Letter = ""; break;
                    case "Fecha": TemplateField.FieldType = "FECHA"; break;
                    case "Archivo": TemplateField.FieldType = "ARCHIVO"; break;
                    case "SINO": TemplateField.FieldType = "SINO"; break;
                }
                // A length of 0 leaves Length at its default, and a base field of 0 leaves
                // BaseField unset.
                if (Fields[3] != "0")
                    TemplateField.Length = Convert.ToInt32(Fields[3]);
                if (Fields[6] != "0")
                    TemplateField.BaseField = Convert.ToInt32(Fields[6]);
                TemplateField.MultiLine = Fields[7] == "Si";
                TemplateField.IsEmail = Fields[9] == "Si";
                // Width is the length clamped to 112..500: "50" gives 112, "200" gives 200, "5000"
                // gives 500 and "0" gives 112. Convert.ToInt32 throws on a non-numeric length, so
                // a size such as MAX must be replaced before it reaches here, as the layout path
                // does.
                TemplateField.Width = Convert.ToInt32(Fields[3]) > 112 ? Convert.ToInt32(Fields[3]) > 500 ? 500 : Convert.ToInt32(Fields[3]) : 112;
                TemplateField.Read_Only = Fields[8] == "Si";
                TemplateField.DefaultValue = Fields[10];
                // Any section value other than D becomes E.
                TemplateField.SectionType = Fields[11] == "D" ? 'D' : 'E';
                TemplateField.ActualizaChecka = true;
                FieldCollection.Add(TemplateField);
            }
            return FieldCollection;
        }

        /// <summary>
        /// Campos de un layout descargado (tablas Layout y Field del XML), con las mismas reglas que
        /// CLS_Articulo69BBis_BAL.GetFieldCollectionStructureDinamic. Version queda con la del layout.
        /// </summary>
        public static CLS_Template_Field_Collection GetFieldCollectionLayout(string XmlPath, ref string Version)
        {
            List<string> FieldsStructure = new List<string>();
            // Control columns are skipped by name, and the check upper-cases the name, so it
            // ignores case.
            string[] Omitir = { "CVE_ENC", "CVE_BLOQ", "FHA_ALTA", "NUM_DOC", "FHA_CAMBIO", "USUARIO", "ULTIMOUSR", "ACTUALIZADO", "NUMDOCPADRE", "BLQPADRE", "CONT_ENC" };
            DataSet ds = new DataSet();
            // ReadXml infers the tables from the file and throws if the path does not exist.
            ds.ReadXml(XmlPath);
            // Version changes only when a Layout table with at least one row exists; otherwise the
            // caller's value stays.
            if (ds.Tables.Contains("Layout") && ds.Tables["Layout"].Rows.Count > 0)
                Version = ds.Tables["Layout"].Rows[0]["Version"].ToString();
            if (ds.Tables.Contains("Field"))
                foreach (DataRow dr in ds.Tables["Field"].Rows)
                {
                    string Nombre = dr["FieldName"].ToString();
                    if (Array.IndexOf(Omitir, Nombre.ToUpper()) >= 0) continue;
                    // Types are compared upper-case, and any type outside these four is dropped. A
                    // TEXTO size of MAX becomes 5000 and so width 500, while other sizes pass
                    // through as written.
                    switch (dr["FieldType"].ToString().ToUpper())
                    {
                        case "TEXTO": FieldsStructure.Add(Campo(Nombre, "Texto", dr["FieldSize"].ToString().ToUpper() == "MAX" ? "5000" : dr["FieldSize"].ToString())); break;
                        case "FECHA": FieldsStructure.Add(Campo(Nombre, "Fecha", "0")); break;
                        case "BIT": FieldsStructure.Add(Campo(Nombre, "SINO", "0")); break;
                        case "NUMERO": FieldsStructure.Add(Campo(Nombre, "Numero", "0")); break;
                    }
                }
            return GetFieldCollection(FieldsStructure);
        }

        /// <summary>
        /// Estructura de un book activo con folio inicial 1. La tabla de encabezado lleva el nombre
        /// del book, como en CLS_Articulo69BBis_BAL.
        /// </summary>
        public static CLS_BookStructure GetBookStructure(string AssemblyName, string BookName, string Description, string Version, CLS_Template_Field_Collection Fields)
        {
            CLS_BookInfo BookInfo = new CLS_BookInfo();
            BookInfo.ActualFolio = 1;
            BookInfo.InitialFolio = 1;
            // Depends on the global gUsuario being set before any structure is built.
            BookInfo.LastUser = gUsuario.Login;
            BookInfo.Name = BookName;
            BookInfo.Description = Description;
            BookInfo.HeaderTableName = BookName;
            BookInfo.Status = CLS_BookInfo.eStatus.Active;

            CLS_Template TemplateInfo = new CLS_Template();
            // The template is described by the book name, while the book's Description goes to the
            // constructor separately.
            TemplateInfo.Description = BookName;
            TemplateInfo.Fields = Fields;
            TemplateInfo.Version = Version;
            return new CLS_BookStructure(AssemblyName, BookInfo, Description, TemplateInfo);
        }

        public static CLS_BookStructure GetBookStructure(string AssemblyName, string BookName, string Description, string Version, params string[] FieldsStructure)
        {
            // Lets callers list Campo descriptors inline; it only parses them and delegates to the
            // overload above.
            return GetBookStructure(AssemblyName, BookName, Description, Version, GetFieldCollection(FieldsStructure));
        }
    }
}
