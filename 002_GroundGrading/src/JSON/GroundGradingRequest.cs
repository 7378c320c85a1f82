/*
 * Carries everything Calculate needs for one run. GradingType picks which of the two setting sets
 * is serialized, so Calculate never reads the other set and it can be null.
 */
using GroundGrading.Enums;
using Newtonsoft.Json;

namespace GroundGrading.JSON
{
    /// <summary>
    /// Bundles the grading type, temporary files folder and both setting sets into one request.
    /// </summary>
    public class GroundGradingRequest
    {
        private PilingData _pileGradingData;
        private GradingData _groundGradingData;
        private GradingTypeEnum _gradingType;
        private string _temporaryFilesFolder;

        /// <summary>
        /// The setters only store values, so the assignment order has no effect and no argument is
        /// checked. Null is accepted for either setting set.
        /// </summary>
        public GroundGradingRequest(GradingTypeEnum gradingType, string temporaryFilesFolder, PilingData pileGradingData, GradingData groundGradingData)
        {
            GradingType = gradingType;
            PileGradingData = pileGradingData;
            GroundGradingData = groundGradingData;
            TemporaryFilesFolder = temporaryFilesFolder;
        }

        public PilingData PileGradingData
        {
            get { return _pileGradingData; }
            set { _pileGradingData = value; }
        }

        public GradingData GroundGradingData
        {
            get { return _groundGradingData; }
            set { _groundGradingData = value; }
        }

        public GradingTypeEnum GradingType
        {
            get { return _gradingType; }
            set { _gradingType = value; }
        }

        /// <summary>
        /// Passed unchanged as the first argument to the grading function's Run.
        /// </summary>
        public string TemporaryFilesFolder
        {
            get { return _temporaryFilesFolder; }
            set { _temporaryFilesFolder = value; }
        }
    }
}
