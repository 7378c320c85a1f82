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
        /// The multileader style of that name, made when the drawing lacks it.
        /// </summary>
        public static MLeaderStyle CreateMLeaderStyle(string name, Database db, Transaction tr)
        {
            var styles = (DBDictionary)tr.GetObject(db.MLeaderStyleDictionaryId, OpenMode.ForWrite);
            if (styles.Contains(name))
            {
                return (MLeaderStyle)tr.GetObject(styles.GetAt(name), OpenMode.ForWrite);
            }

            var style = new MLeaderStyle { Name = name };
            styles.SetAt(name, style);
            tr.AddNewlyCreatedDBObject(style, true);
            return style;
        }

        /// <summary>
        /// The leader takes the style, and its text the text style, which the style takes too.
        /// </summary>
        public static void SetLeaderStyle(MLeader leader, MLeaderStyle style, TextStyleTableRecord textStyle, Database db)
        {
            style.TextStyleId = textStyle.ObjectId;
            leader.MLeaderStyle = style.ObjectId;
            leader.TextStyleId = textStyle.ObjectId;
        }

        /// <summary>
        /// The block of the arrow head of that name, null when the drawing has no such block.
        /// </summary>
        public static ObjectId GetArrowObjectId(Database db, string arrowName)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var blocks = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                return blocks.Has(arrowName) ? blocks[arrowName] : ObjectId.Null;
            }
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
