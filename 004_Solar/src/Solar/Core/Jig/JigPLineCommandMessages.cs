namespace Solar.Core.Jig
{
    /// <summary>
    /// Stored as a byte to keep the value small; only three states are needed.
    /// </summary>
    public enum JigPLineCommandMessages : byte
    {

        /*===========================================================================
         * DefaultCommandMessage
         * The initial message for a new segment.
         *===========================================================================
         */
        defaultCommandMessage,
        /*===========================================================================
         * ArcEndPointMessage
         * The message that appears when trying to add an arc segment to the jig.
         *===========================================================================
         */
        arcEndPointMessage,
        /*===========================================================================
         * Arc3rdPointMessage
         * The message that appears after the 2nd point is entered.
         *===========================================================================
         */
        arc3rdPointMessage

    }
}
