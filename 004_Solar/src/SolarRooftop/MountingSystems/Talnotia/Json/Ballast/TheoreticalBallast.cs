/*
 * Holds ballast results that Newtonsoft.Json reads and writes: a ballast value, a dynamic peak
 * pressure and a list of warnings. It also holds an error shape with a message and free-form
 * details. Warnings can be filled when reading but are never written out.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace SolarRooftop.MountingSystems.Talnotia.Json.Ballast
{
    public class TheoreticalBallast
    {
        private Ballast ballast;
        private double dynamicPeakPressure = 0;
        private List<BallastWarning> warnings = new List<BallastWarning>();
        public TheoreticalBallast()
        {
        }
        [JsonProperty(PropertyName = "ballast")]
        public Ballast Ballast { get => ballast; set => ballast = value; }
        [JsonProperty(PropertyName = "dynamicPeakPressure")]
        public double DynamicPeakPressure { get => dynamicPeakPressure; set => dynamicPeakPressure = value; }
        [JsonProperty(PropertyName = "warnings")]
        public List<BallastWarning> Warnings { internal get => warnings; set => warnings = value; }
        /// <summary>
        /// Newtonsoft.Json calls ShouldSerialize{Property} by convention, and returning false keeps
        /// the warnings list out of every serialized output.
        /// </summary>
        public bool ShouldSerializeWarnings()
        {
            return false;
        }
    }

    class ValidateErrorJSON
    {
        private string message;
        private object details;
        public ValidateErrorJSON()
        { }

        [JsonProperty(PropertyName = "message")]
        public string Message { get => message; set => message = value; }
        [JsonProperty(PropertyName = "details")]
        public object Details { get => details; set => details = value; }
    }
}
