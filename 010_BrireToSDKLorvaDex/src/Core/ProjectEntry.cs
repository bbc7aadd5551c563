using System;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.Core
{
    /// <summary>
    /// Serializable covers every field, so any field added later must also be serializable.
    /// </summary>
    [Serializable]
    public partial class ProjectEntry : IHasId
    {
        private int _id;
        /// <summary>
        /// Links this entry to its parent entry by Id, which is how entries form a project tree.
        /// </summary>
        private int _parentId;
        private string _name;
        /// <summary>
        /// UI tree state that is serialized along with the entry's identity.
        /// </summary>
        private bool _isExpanded;

        public int Id { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }
        public int ParentId { [MethodImpl(MethodImplOptions.NoInlining)]set { } }
        public string Name { get => _name; [MethodImpl(MethodImplOptions.NoInlining)]set { } }
        public bool IsExpanded { [MethodImpl(MethodImplOptions.NoInlining)]set { } }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProjectEntry()
        {
        }
    }
}
