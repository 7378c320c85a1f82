using MatlabWrapper;
using System.IO;
using Prirador.Utilities.Wrappers;

namespace GroundGrading.MCRWrappers
{
	internal interface IMatlabFunction
	{
		/// <summary>
		/// Dispatches data to matlab function
		/// </summary>
		/// <param name="pathToTempFiles">folder for intermediate files, system temp folder if empty</param>
		/// <param name="data">json string</param>
		/// <returns>calculation result, result description</returns>
		object[] Run(string pathToTempFiles, string data);
	}

	internal sealed class PileGradingFunction : IMatlabFunction
	{
		/// <summary>
		/// Created once per process by the static constructor and shared by every instance.
		/// </summary>
		private readonly static MCRWrapper mcrWrapper;
		/// <summary>
		/// Defaults to the system temp folder until Run is given a non-empty path.
		/// </summary>
		private string temporaryFilesFolder = Path.GetTempPath();
		private readonly IFileWrapper fileWrapper;

		private string GetTemporaryFilesFolder() => temporaryFilesFolder;
		private void SetTemporaryFilesFolder(string path) => temporaryFilesFolder = path;

		/// <summary>
		/// The file name is fixed, so every run in the same folder overwrites the previous input
		/// file.
		/// </summary>
		private string GetInputTemporaryFilePath()
			=> Path.Combine(this.GetTemporaryFilesFolder(), "piles_grids.json"); //path to file with input data, parameters in json (e.g. pile rpd cords, envelope size)

		static PileGradingFunction()
		{
			// The relative folder resolves against the process current directory, not against the
			// assembly location.
			mcrWrapper = new MCRWrapper(Path.Combine(Directory(), "pileMarking.exe"));
		}

		public PileGradingFunction(IFileWrapper fileWrapper)
		{
			this.fileWrapper = fileWrapper;
			// Runs on every construction, while the wrapper itself is built only once.
			mcrWrapper.Check();
		}

		/// <summary>
		/// Run matlab to caluclate pile grading
		/// </summary>
		/// <returns>MCR caluclation result, result description</returns>
		public object[] Run(string pathToTempFiles, string data)
		{
			// A non-empty path replaces the folder for this instance. Later calls with an empty
			// path keep using that folder, not the temp folder.
			if (!string.IsNullOrEmpty(pathToTempFiles))
			{
				//move all intermediate files to the specified directory
				this.SetTemporaryFilesFolder(pathToTempFiles);
			}

			// The input must be written before Evaluate, because the tool reads it from this path.
			this.fileWrapper.WriteAllText(this.GetInputTemporaryFilePath(), data);

			return mcrWrapper.Evaluate(
				2,
				Directory(),
				this.GetInputTemporaryFilePath());
		}

		private static string Directory()
		{
			return Path.Combine("..", "Resources", "MatlabFunctions");
		}
	}
}
