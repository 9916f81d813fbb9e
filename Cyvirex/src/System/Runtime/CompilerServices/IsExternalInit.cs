namespace System.Runtime.CompilerServices
{
    // This class is necessary to support using C# 9 record types
    internal class IsExternalInit
    {
    }
}
