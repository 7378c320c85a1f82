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
    }
}
