/*
 * IAudioStreamFactory declares a factory that turns a System.IO.Stream into an IAudioStream.
 */
using System.IO;

public interface IAudioStreamFactory
{
    /// <summary>
    /// Implementations receive the source Stream and return the IAudioStream built over it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IAudioStream GetStream(Stream source);
}
