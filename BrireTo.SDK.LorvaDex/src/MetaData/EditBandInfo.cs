/*
 * Describes one edit band through several values: a Begin/End pair of ints, a BeginTime/EndTime
 * pair of longs, a float Offset, an Id and an Action. It also keeps a Prev copy of each position,
 * time, offset and action, plus a LastBand flag. Two constructors set the private fields, one by
 * copying another band and one from explicit values. Both start PrevAction at None and every other
 * Prev value at -1.
 */
using System;
using System.Reactive.Disposables;
using BrireTo.SDK.LorvaDex.Core;
using BrireTo.SDK.LorvaDex.Interface;
using BrireTo.SDK.LorvaDex.Utilities;

namespace BrireTo.SDK.LorvaDex.MetaData
{
    public class EditBandInfo : IEditBandInfo
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EditBandInfo()
        { 
            { }
        }
        
        /// <summary>
        /// Throws NullReferenceException when src is null, since src.Begin is read first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EditBandInfo(EditBandInfo src)
        { 
            {
                // Only Begin, End, Offset, Id, BeginTime, EndTime and LastBand are taken from src;
                // its Action and Prev values are not read.
                _begin = src.Begin;
                _end = src.End;
                _offset = src.Offset;
                _id = src.Id;
                _beginTime = src.BeginTime;
                _endTime = src.EndTime;
                // The copy always gets Add, whatever Action src carries, and PrevAction None.
                _action = EditBandAction.Add;
                _prevAction = EditBandAction.None; 
                // -1 is stored for each Prev position and time and -1.0f for the Prev offset, the
                // same values the seven-argument constructor stores.
                _prevBegin = -1;
                _prevEnd = -1;
                _prevBeginTime = -1;
                _prevEndTime = -1;
                _prevOffset = -1.0f;
                _lastBand = src.LastBand;
            }
        }

        /// <summary>
        /// Parameters come in begin, beginTime, end, endTime order, so each int index sits before
        /// its long time. For example, (7, a, 10, 1000, 20, 2000, 0.5f) stores id 7, begin 10 at
        /// time 1000, end 20 at time 2000 and offset 0.5 in the private fields.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EditBandInfo(int id, EditBandAction action, int begin, long beginTime, int end, long endTime, float offset)
        { 
            {
                _id = id;
                _action = action;
                _prevAction = EditBandAction.None;
                _begin = begin;
                _beginTime = beginTime;
                _end = end;
                _endTime = endTime;
                _prevBegin = -1;
                _prevEnd = -1;
                _prevBeginTime = -1;
                _prevEndTime = -1;
                _offset = offset;
                _prevOffset = -1.0f;
                // Unlike the copy constructor, which takes LastBand from src, this one always
                // starts it false.
                _lastBand = false;
            }
        }

        private int _id;

        public int Id
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private EditBandAction _action;

        public EditBandAction Action
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private EditBandAction _prevAction;

        public EditBandAction PrevAction
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private int _begin;

        public int Begin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private long _beginTime;

        public long BeginTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private int _end;

        public int End
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private long _endTime;

        public long EndTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        /// <summary>
        /// Each Prev property has the same type as its current counterpart: PrevBegin and PrevEnd
        /// are ints, PrevBeginTime and PrevEndTime are longs, and PrevOffset is a float.
        /// </summary>
        private int _prevBegin;

        public int PrevBegin
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private long _prevBeginTime;

        public long PrevBeginTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private int _prevEnd;

        public int PrevEnd
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private long _prevEndTime;

        public long PrevEndTime
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private float _offset;

        public float Offset
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private float _prevOffset;

        public float PrevOffset
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }

        private bool _lastBand;

        public bool LastBand
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get; set;
        }
    }
}
