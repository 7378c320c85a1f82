/*
 * Base for Sunbeam ballast builders: constructing one defines a value block and an error block of
 * equal size in the given database within a single transaction. It also points the inherited
 * ballast layer at the Sunbeam ballast layer.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Solar.Core;

namespace SolarRooftop.MountingSystems.Sunbeam
{
    internal abstract class SunbeamBallastBuilder<TBoundaryResult> : PriradorCoreCommons.BallastBuilder<TBoundaryResult>
        where TBoundaryResult : PriradorCoreCommons.BoundaryResult
    {
        /// <summary>
        /// Shared by the value block and the error block so both get the same width.
        /// </summary>
        protected const double WidthOfBallastBlockMM = 400;
        protected const string BallastBlockName = "Sunbeam_Ballast_Value";
        protected const string BallastErrorBlockName = "Sunbeam_Ballast_Error";
        private readonly LayerInfoItem sunbeamBallastLayer;

        internal SunbeamBallastBuilder(Database database) : base(database)
        {
            // Stored before the transaction opens, so BallastLayer is set even if block creation
            // throws.
            sunbeamBallastLayer = LayersInformation.Instance.SunbeamBallast;
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                // Used for both blocks, so they are drawn at one size.
                const double heightMm = 300;
                CreateBallastBlock(BallastBlockName,
                    heightMm,
                    WidthOfBallastBlockMM,
                    BlockText,
                    1,
                    250,
                    transaction);
                CreateErrorBlock(BallastErrorBlockName, heightMm, WidthOfBallastBlockMM, transaction);
                // Without this commit the disposed transaction would roll back both block
                // definitions.
                transaction.Commit();
            }
        }

        /// <inheritdoc />
        protected override LayerInfoItem BallastLayer => sunbeamBallastLayer;
    }
}
