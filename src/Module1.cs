using System.Runtime.InteropServices;

/// <summary>
/// Global helpers of the program.
/// </summary>
internal static class Module1
{
    /// <summary>
    /// Returns size bytes of unmanaged memory, such as a telegram's register buffer;
    /// nothing frees it.
    /// </summary>
    public static unsafe void* jw(uint size)
    {
        return Marshal.AllocHGlobal((int)size).ToPointer();
    }
}
