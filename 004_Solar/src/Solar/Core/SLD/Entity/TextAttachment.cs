using System.Linq;

namespace Solar.Core.SLD.Entity {
    /// <summary>
    /// The AutoCAD text attachment enum.
    /// Copied from Autodesk.AutoCAD.DatabaseServices.AttachmentPoint
    /// </summary>
    public enum TextAttachment {
        /// <summary>No attachment set.</summary>
        Default = 0,
        /// <summary>Top-left attachment.</summary>
        TopLeft = 1,
        /// <summary>Top-center attachment.</summary>
        TopCenter = 2,
        /// <summary>Top-right attachment.</summary>
        TopRight = 3,
        /// <summary>Middle-left attachment.</summary>
        MiddleLeft = 4,
        /// <summary>Middle-center attachment.</summary>
        MiddleCenter = 5,
        /// <summary>Middle-right attachment.</summary>
        MiddleRight = 6,
        /// <summary>Bottom-left attachment.</summary>
        BottomLeft = 7,
        /// <summary>Bottom-center attachment.</summary>
        BottomCenter = 8,
        /// <summary>Bottom-right attachment.</summary>
        BottomRight = 9
    }
}
