using System.Collections.Generic;
using GroundGrading.Enums;
using GroundGrading.JSON;
using GroundGrading.MCRWrappers;
using Newtonsoft.Json;
using Prirador.Utilities.Extensions;
using Prirador.Utilities.Wrappers;

namespace GroundGrading
{
    /// <summary>
    /// Entry point for grading runs; the file wrapper passed in is shared with the grading function
    /// factory it creates.
    /// </summary>
    public class GradingCalculation
    {
        private readonly IFileWrapper FileWrapper;
        private readonly IGradingFunctionFactory GradingFunctionFactory;

        public GradingCalculation(IFileWrapper fileWrapper)
        {
            FileWrapper = fileWrapper;
            GradingFunctionFactory = new GradingFunctionFactory(FileWrapper);
        }

        /// <summary>
        /// Runs the grading function of the request's type on its data: the surface settings for
        /// surface grading, the piling settings otherwise. The request's TemporaryFilesFolder is the folder
        /// for intermediate files; an empty one means the system temp folder.
        /// </summary>
        /// <returns>the graded surface with its fill, cut and area</returns>
        public PilingResult Calculate(GroundGradingRequest request)
        {
            object data = request.GradingType == GradingTypeEnum.SurfaceGrading
                ? request.GroundGradingData
                : request.PileGradingData;

            var matlabRes = GradingFunctionFactory
                .CreateGradingFunction(request.GradingType)
                .Run(request.TemporaryFilesFolder, JsonConvert.SerializeObject(data));

            return new PilingResult(
                (IReadOnlyDictionary<string, object>)matlabRes[0],
                (IReadOnlyDictionary<string, object>)matlabRes[1]);
        }
    }
}
