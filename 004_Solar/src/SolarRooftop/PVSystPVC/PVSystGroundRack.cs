/*
 * Pairs a Rack with the AutoCAD block reference that draws it and a fixed omitted-modules flag,
 * and passes through the rack's east-west setting.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;
using System;

namespace SolarRooftop.PVSystPVC
{
    public class PVSystGroundRack
    {
        private BlockReference _blockReference;
        private Rack _rack;
        private readonly bool _hasOmittedModules;


        public PVSystGroundRack(Rack rack, BlockReference br, bool hasOmittedModules)
        {
            // Only the rack is checked; the block reference may be null.
            if (rack == null)
                throw new ArgumentNullException("Rack cannot be null");

            this.Rack = rack;
            this.BlockReference = br;
            this._hasOmittedModules = hasOmittedModules;
        }


        #region Properties

        public BlockReference BlockReference { get => _blockReference; set => _blockReference = value; }
        public Rack Rack { get => _rack; set => _rack = value; }
        /// <summary>
        /// Read from the current Rack on every access, so it follows any later Rack assignment.
        /// </summary>
        public bool IsEastWest => this.Rack.IsEastWest;

        public bool HasOmittedModules => _hasOmittedModules;

        #endregion
    }
}
