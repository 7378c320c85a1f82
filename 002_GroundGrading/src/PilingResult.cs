/*
 * Packages a MATLAB run's output: the surface grid built from the result dictionary, plus fill,
 * cut and area read from the summary.
 */
using System.Collections.Generic;

namespace GroundGrading
{
	public class PilingResult
	{
		public PilingResult()
		{ }

		public PilingResult(IReadOnlyDictionary<string, object> calculationResult, IReadOnlyDictionary<string, object> calculationSummary)
		{
			this.SetSurface(new Surface(calculationResult));
			// Each summary value is a 1×1 double matrix, so [0, 0] takes its only element; any
			// other value type makes the cast throw InvalidCastException.
			this.SetFill(((double[,])calculationSummary["Fill_Vol"])[0, 0]);
			this.SetCut(((double[,])calculationSummary["Cut_Vol"])[0, 0]);
			this.SetArea(((double[,])calculationSummary["Estimated_Area"])[0, 0]);
		}

		private Surface surface;
		public Surface Surface
		{
			get => surface;
		}
		private void SetSurface(Surface value)
		{
			this.surface = value;
		}

		private double fill;
		public double Fill
		{
			get => fill;
		}
		private void SetFill(double value)
		{
			this.fill = value;
		}

		private double cut;
		public double Cut
		{
			get => cut;
		}
		private void SetCut(double value)
		{
			this.cut = value;
		}


		private double area;
		public double Area
		{
			get => area;
		}
		private void SetArea(double value)
		{
			this.area = value;
		}
	}
}
