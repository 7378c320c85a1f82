/*
 * Builds, but does not create, a temp-folder path whose file name is a new GUID with the given
 * extension.
 */
using System;
using System.IO;

namespace GroundGrading.Utils
{
	static class FileUtils
	{
		public static string GetTempFilePath(string extension)
		{
			var tempDirectory = Path.GetTempPath();

			var filename = Path.ChangeExtension(Guid.NewGuid().ToString(), extension);

			return Path.Combine(tempDirectory, filename);
		}
	}
}
