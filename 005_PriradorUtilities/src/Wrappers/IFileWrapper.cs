namespace Prirador.Utilities.Wrappers;

/// <summary>
/// Wrapper for <see cref="System.IO.File"/> and equivalent class from System.IO.Abstractions.
/// </summary>
public interface IFileWrapper
{
    /// <summary>
    /// Creates a new file, writes the specified byte array to the file, and then closes the file.
    /// If the target file already exists, it is overwritten.
    /// </summary>
    /// <param name="path">The file to write to.</param>
    /// <param name="data">The bytes to write to the file.</param>
    void WriteAllBytes(string path, byte[] data);
    
    /// <summary>
    /// Determines whether the specified file exists.
    /// </summary>
    /// <param name="path">The file to check.</param>
    /// <returns>true if the file exists; otherwise, false.</returns>
    bool Exists(string path);

    /// <summary>
    /// Creates a new file, write the specified string to the file, and then closes the file.
    /// If the target file already exists, it is overwritten.
    /// </summary>
    /// <param name="path">The file to write to.</param>
    /// <param name="data">The string to write to the file.</param>
    void WriteAllText(string path, string data);
}
