namespace Garlevik.Lrrp.Model
{
    /// <summary>
    /// A received LRRP document. Answers to triggered requests (document 11) and to triggered
    /// stops (document 17) come as this class; location reports come as LrrpImmediateReport or
    /// LrrpTriggeredReport.
    /// </summary>
    public class LrrpReport
    {
        /// <summary>
        /// MBXML document id: 7 immediate report, 11 triggered answer, 13 triggered report, 17
        /// triggered stop answer.
        /// </summary>
        public ulong DocumentId { get; set; }

        /// <summary>
        /// Radio id, taken from the sender's address (its last three octets).
        /// </summary>
        public uint RadioID { get; set; }

        /// <summary>
        /// Id of the request this document answers.
        /// </summary>
        public uint RequestID { get; set; }

        /// <summary>
        /// Result code of an answer that is not an error (22 for a triggered answer, 21 for a
        /// stop answer), or 0.
        /// </summary>
        public int AnswerException { get; set; }
    }
}
