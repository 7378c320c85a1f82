namespace Solar.Core;

/// <summary>
/// Can be aborted by user
/// </summary>
public interface IAbortable
{
    bool IsAborted { get; }
    /// <summary>
    /// The interface fixes no behaviour for Check. Whether it throws or only updates IsAborted is
    /// up to each implementer.
    /// </summary>
    void Check();
}
