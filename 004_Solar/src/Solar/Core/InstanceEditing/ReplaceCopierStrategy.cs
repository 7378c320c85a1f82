namespace Solar.Core.InstanceEditing
{
    /// <summary>
    /// Replacing instances by copies of another: the instance copied from stays. A single
    /// replacement ends with its first outcome, a grid goes on through all its instances unless
    /// the user cancels; a duplicate instance id has the copy made again either way.
    /// </summary>
    public class ReplaceCopierStrategy : ICopierStrategy
    {
        private readonly bool _grid;

        public ReplaceCopierStrategy(bool grid)
        {
            _grid = grid;
        }

        public bool ShouldContinue(CopierStatus status)
        {
            return status == CopierStatus.Retry || (_grid && status != CopierStatus.Cancel);
        }

        public bool ShouldRemoveOld()
        {
            return false;
        }
    }
}
