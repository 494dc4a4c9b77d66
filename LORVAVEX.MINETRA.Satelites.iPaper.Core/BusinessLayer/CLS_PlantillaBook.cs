/*
 * Turns a list of "Nombre,Tipo,Longitud[,D]" strings into a book structure. GetBookStructure wraps
 * the book metadata and a template, and GetTemplateFieldCollection parses each string into a field
 * with stacked screen positions. Any error, including a malformed field string, surfaces as a
 * plain Exception whose message is prefixed with "GetBookStructure:".
 */
using System;
using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.iPaper.Core.BusinessLayer
{
    /// <summary>
    /// Arma la estructura de un book de iPaper. Cada campo es "Nombre,Tipo,Longitud" (Tipo: Texto, Numero,
    /// Fecha, SINO) y opcionalmente ",D" para los campos del detalle; sin sección el campo va al encabezado.
    /// </summary>
    internal static class CLS_PlantillaBook
    {
        public static CLS_BookStructure GetBookStructure(string AssemblyName, string BookName, string Descripcion, string Version, params string[] Campos)
        {
            try
            {
                CLS_BookInfo _BookInfo = new CLS_BookInfo();
                _BookInfo.Description = BookName;
                _BookInfo.IsForModule = true;
                _BookInfo.Name = BookName;

                CLS_Template _template = new CLS_Template();
                _template.Description = Descripcion;
                _template.Fields = GetTemplateFieldCollection(Campos);
                _template.Version = Version;

                return new CLS_BookStructure(AssemblyName, _BookInfo, BookName, _template);
            }
            catch (Exception ex)
            {
                // Only the message survives; the original exception type and stack trace are
                // dropped.
                throw new Exception(string.Format("{0}{1}", "GetBookStructure:  ", ex.Message));
            }
        }

        static CLS_Template_Field_Collection GetTemplateFieldCollection(string[] Campos)
        {
            CLS_Template_Field_Collection _Template_Field_Collection = new CLS_Template_Field_Collection();
            int coordY = 5;
            int tabIndex = 0;
            foreach (string strField in Campos)
            {
                string[] myField = strField.Split(',');
                // Fewer than three comma parts throws IndexOutOfRangeException and a non-numeric
                // length throws FormatException; field names cannot contain commas.
                int Longitud = Convert.ToInt32(myField[2]);
                // Fields stack 20 units apart and tab order steps by 5: the first field sits at Y
                // 25 with TabIndex 5, the second at Y 45 with TabIndex 10.
                coordY += 20;
                tabIndex += 5;
                CLS_Template_Fields _Template_Fields = new CLS_Template_Fields();
                _Template_Fields.Coord_X = 5;
                _Template_Fields.Coord_Y = coordY;
                _Template_Fields.TabIndex = tabIndex;
                _Template_Fields.FieldName = myField[0];
                _Template_Fields.Description = myField[0];
                // An unrecognised or differently cased type leaves FieldType unset.
                switch (myField[1])
                {
                    case "Texto": _Template_Fields.FieldType = "TEXTO"; break;
                    case "Numero": _Template_Fields.FieldType = "NUMERO"; _Template_Fields.Letter = ""; break;
                    case "Fecha": _Template_Fields.FieldType = "FECHA"; break;
                    case "SINO": _Template_Fields.FieldType = "SINO"; break;
                }
                // A zero length, as the date fields use, keeps the field's default Length.
                if (Longitud != 0)
                    _Template_Fields.Length = Longitud;
                // Width is the length clamped to 112..500: a length of 50 gives 112, 250 gives 250
                // and 1000 gives 500.
                _Template_Fields.Width = Longitud > 112 ? Longitud > 500 ? 500 : Longitud : 112;
                _Template_Fields.DefaultValue = "";
                // Only an exact fourth part "D" selects the detail section; anything else, or no
                // fourth part, gives the header.
                _Template_Fields.SectionType = myField.Length > 3 && myField[3] == "D" ? 'D' : 'E';
                _Template_Fields.ActualizaChecka = true;
                _Template_Field_Collection.Add(_Template_Fields);
            }
            return _Template_Field_Collection;
        }
    }
}
