/*
 * Builds, once per type load, a set of twelve numeric types and a second set holding their hash
 * codes.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Runtime.CompilerServices;

namespace BrireTo.SDK.LorvaDex.Extensions
{
    public static class TypeExtensions
    {
        private static readonly HashSet<Type> NumericTypes = new HashSet<Type>
        {
            typeof(int),  typeof(double),  typeof(decimal),
            typeof(long), typeof(short),   typeof(sbyte),
            typeof(byte), typeof(ulong),   typeof(ushort),
            typeof(uint), typeof(float),   typeof(Complex)
        };
        private static readonly HashSet<int> NumericTypeHashes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TypeExtensions()
        {
            // Field initializers run before this body, so NumericTypes is already filled when the
            // loop reads it.
            NumericTypeHashes = new HashSet<int>();
            foreach (var numericType in NumericTypes)
            {
                // HashSet.Add ignores a repeated value, so two types with equal hashes would leave
                // fewer than twelve entries.
                NumericTypeHashes.Add(numericType.GetHashCode());
            }
        }
    }
}
