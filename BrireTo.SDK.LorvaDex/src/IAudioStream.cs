/// <summary>
/// IAudioStream, in the global namespace, declares a readable audio source: callers pull data
/// through Read into a buffer they own, at a given offset and length, and get back an int. It also
/// reports Length, SampleSize and whether the data is Compressed, and lets callers get or set
/// Volume.
/// </summary>
public interface IAudioStream
{
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    int Read(byte[] buffer, int offset, int length);

    long Length { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

    int SampleSize { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

    bool Compressed { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; }

    float Volume { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }
}
