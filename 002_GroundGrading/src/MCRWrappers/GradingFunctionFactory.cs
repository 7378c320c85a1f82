/*
 * Chooses the MATLAB-backed function object for a grading type and hands each one the same file
 * wrapper, which it later uses to write its JSON input file.
 */
using System;
using Prirador.Utilities.Guards;
using Prirador.Utilities.Wrappers;
using GroundGrading.Enums;

namespace GroundGrading.MCRWrappers
{
	internal interface IGradingFunctionFactory
	{
		IMatlabFunction CreateGradingFunction(GradingTypeEnum gradingType);
	}

	internal sealed class GradingFunctionFactory : IGradingFunctionFactory
	{
		private readonly IFileWrapper fileWrapper;

		public GradingFunctionFactory(IFileWrapper fileWrapper)
		{
			this.fileWrapper = fileWrapper;
		}

		public IMatlabFunction CreateGradingFunction(GradingTypeEnum gradingType)
		{
			EnumGuard.EnumIsDefined(gradingType, nameof(gradingType));

			switch (gradingType)
			{
				case GradingTypeEnum.PileGrading:
					return new PileGradingFunction(fileWrapper);
				case GradingTypeEnum.RackGrading:
					return new RackGradingFunction(fileWrapper);
				case GradingTypeEnum.SurfaceGrading:
					return new SurfaceGradingFunction(fileWrapper);
				// None is a declared member, so it can get past the guard and still land here with
				// NotImplementedException.
				default:
					throw new NotImplementedException();
			}
		}
	}
}
