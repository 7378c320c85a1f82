namespace SolarRooftop.MountingSystems {
    /// <summary>
    /// File helpers used by mounting systems.
    /// </summary>
    public interface IMountingSystemUtilities {
		/// <summary>
		/// Saves the byte data into a file, assigns the file to the mounting system settings and opens it if it exists.
		/// </summary>
		/// <param name="data"></param>
		/// <param name="suffix">Text replace for suffix if there is a suffix placeholder in the FileNamePattern.</param>
		/// <param name="path"> The folder the file should be saved in. If empty, the last opened folder is used.</param>
		/// <param name="fileNameWithExtension"></param>
		void SavePDF(byte[] data, string suffix, string path, string fileNameWithExtension);

	}
}
