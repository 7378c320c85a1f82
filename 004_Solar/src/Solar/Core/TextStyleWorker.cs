using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core.Constants;

namespace Solar.Core
{
    public static class TextStyleWorker
    {
        /// <summary>
        /// The text style of that name, made with the font and height when the drawing lacks it.
        /// A style the drawing has keeps what it was given.
        /// </summary>
        public static TextStyleTableRecord CreateTextStyle(string name, string fontFile, double textHeight, Database db, Transaction tr)
        {
            var styles = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForWrite);
            if (styles.Has(name))
            {
                return (TextStyleTableRecord)tr.GetObject(styles[name], OpenMode.ForWrite);
            }

            var style = new TextStyleTableRecord { Name = name, FileName = fontFile, TextSize = textHeight };
            styles.Add(style);
            tr.AddNewlyCreatedDBObject(style, true);
            return style;
        }

        /// <summary>
        /// The plug-in's default text style, each text giving its own height.
        /// </summary>
        public static TextStyleTableRecord CreateDefaultStyle(Database db, Transaction tr)
        {
            return CreateTextStyle(TextStyleNames.Default, AppConstants.TextFontFile_Default, 0, db, tr);
        }
    }
}
