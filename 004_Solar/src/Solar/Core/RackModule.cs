namespace Solar.Core
{
    /// <summary>
    /// A module place of a rack instance: its row up the rack, counted from the front (an
    /// east-west rack's back face follows its front face), and its column along the rack.
    /// </summary>
    public class RackModule
    {
        public string RackInstanceId { get; set; }

        public int Row { get; set; }

        public int Column { get; set; }

        /// <summary>
        /// The same for the same place of the same rack instance, and for no other.
        /// </summary>
        public string UniqueKey()
        {
            return RackInstanceId + "_" + Row + "_" + Column;
        }
    }
}
