namespace BrireTo.SDK.TelvoTec.Interface
{
    /// <summary>
    /// Marks a parser of one block of a block-structured meter file. Parsers are found by this
    /// interface and their SpartanRecordParserAttribute, so a new parser needs no registration.
    /// </summary>
    public interface ISpartanRecordParser
    {
    }
}
