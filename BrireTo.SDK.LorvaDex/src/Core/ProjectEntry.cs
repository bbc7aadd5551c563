/*
 * Holds an Id, a ParentId, a Name and an IsExpanded flag in a serializable partial class that
 * implements IHasId. Id is an auto-property with its own compiler backing field, while ParentId,
 * Name and IsExpanded read and write the declared private fields.
 */
using System;
using System.Runtime.CompilerServices;
using BrireTo.SDK.LorvaDex.Interface;

namespace BrireTo.SDK.LorvaDex.Core
{
    [Serializable]
    public partial class ProjectEntry : IHasId
    {
        private int _id;
        private int _parentId;
        private string _name;
        private bool _isExpanded;

        public int Id { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }
        public int ParentId { get => _parentId; [MethodImpl(MethodImplOptions.NoInlining)]set => _parentId = value; }
        public string Name { get => _name; [MethodImpl(MethodImplOptions.NoInlining)]set => _name = value; }
        public bool IsExpanded { get => _isExpanded; [MethodImpl(MethodImplOptions.NoInlining)]set => _isExpanded = value; }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProjectEntry()
        {
        }
    }
}
