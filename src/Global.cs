/*
 * Holds one process-wide flag, isDebug, shared through a static field.
 */
namespace NFmobile
{
    public static class Global
    {
        public static bool isDebug;
    }
}
