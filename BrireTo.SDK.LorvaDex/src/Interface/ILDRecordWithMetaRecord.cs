namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A record that carries the meta data record appended to its data file (general info,
    /// comments, charts, edit bands).
    /// </summary>
    /// <typeparam name="T">The meta record type of the meter family.</typeparam>
    public interface ILDRecordWithMetaRecord<out T> : ILDRecord where T : IMetaDataRecord
    {
        T MetaRec { get; }
    }
}
