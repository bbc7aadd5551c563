using BrireTo.SDK.LorvaDex.Core;

namespace BrireTo.SDK.LorvaDex.Interface
{
    /// <summary>
    /// A meter model is kept in the data store under the id of the known meter entry it is
    /// connected through, and shown under that entry's parent with that entry's nickname.
    /// </summary>
    public partial interface IMeterModel : IHasId
    {
        int IHasId.Id => Connection?.KnownEntry?.Id ?? 0;

        int Parent
        {
            get => Connection?.KnownEntry?.Parent ?? 0;
            set
            {
                KnownMeterEntry entry = Connection?.KnownEntry;
                if (entry != null)
                {
                    entry.Parent = value;
                }
            }
        }

        /// <summary>
        /// Gives the meter the nickname <paramref name="name"/>; returns the model.
        /// </summary>
        IMeterModel SetName(string name)
        {
            KnownMeterEntry entry = Connection?.KnownEntry;
            if (entry != null)
            {
                entry.Nickname = name;
            }
            return this;
        }
    }
}
