namespace BrireTo.SDK.LorvaDex.Utilities
{
    using System.Reactive;
    using System.Runtime.CompilerServices;
    using Core;

    /// <summary>
    /// Holds Meter Selection Item
    /// </summary>
    public class MeterSelectionItem
    {
        /// <summary>
        /// Name of meter
        /// </summary>
        private string _name;

        /// <summary>
        /// Id of meter
        /// </summary>
        private int _id;

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // Name is set separately from Id, so the two can disagree unless a caller sets both.
            get { return _name; }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public int Id
        {
            // Id is an int, and the parameterless constructor leaves it at zero until it is set.
            get { return _id; }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeterSelectionItem" /> class.
        /// </summary>
        public MeterSelectionItem()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeterSelectionItem" /> class.
        /// </summary>
        /// <param name="entry">The entry.</param>
        public MeterSelectionItem(KnownMeterEntry entry)
        {
        }
    }
}
