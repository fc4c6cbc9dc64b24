// Stands in for the Java class android.os.Build$VERSION (read through AndroidJNI).
namespace JavaStandIns
{
    internal static class BuildVersion
    {
        public static readonly int SDK_INT = 28;
    }
}
