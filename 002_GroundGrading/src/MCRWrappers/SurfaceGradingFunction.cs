/*
 * Writes the JSON input to surface_landscape.json in a temp folder and passes that path, with the
 * functions directory, to a static MCR wrapper for surfaceLandscape.exe shared by every instance.
 */
using MatlabWrapper;
using System.IO;
using Prirador.Utilities.Wrappers;

namespace GroundGrading.MCRWrappers
{
	internal sealed class SurfaceGradingFunction : IMatlabFunction
	{
		private readonly static MCRWrapper mcrWrapper;
		private string temporaryFilesFolder = Path.GetTempPath();
		private readonly IFileWrapper fileWrapper;

		private string GetTemporaryFilesFolder() => temporaryFilesFolder;
		private void SetTemporaryFilesFolder(string path) => temporaryFilesFolder = path;

		private string GetInputTemporaryFilePath()
			=> Path.Combine(this.GetTemporaryFilesFolder(), "surface_landscape.json"); //path to file with input data, parameters in json

		static SurfaceGradingFunction()
		{
			mcrWrapper = new MCRWrapper(Path.Combine(Directory(), "surfaceLandscape.exe"));
		}

		public SurfaceGradingFunction(IFileWrapper fileWrapper)
		{
			this.fileWrapper = fileWrapper;
			mcrWrapper.Check();
		}

		public object[] Run(string pathToTempFiles, string data)
		{
			// A null or empty path leaves the folder unchanged, so a folder given in one call
			// persists for later calls on this instance.
			if (!string.IsNullOrEmpty(pathToTempFiles))
			{
				//move all intermediate files to the specified directory
				this.SetTemporaryFilesFolder(pathToTempFiles);
			}

			this.fileWrapper.WriteAllText(this.GetInputTemporaryFilePath(), data);

			return mcrWrapper.Evaluate(
				2,
				Directory(),
				this.GetInputTemporaryFilePath());
		}

		private static string Directory()
		{
			// The path is relative, so it resolves against the process's current directory.
			return Path.Combine("..", "Resources", "MatlabFunctions");
		}
	}
}
