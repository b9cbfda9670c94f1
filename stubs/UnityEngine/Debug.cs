// Stand-in for the Unity engine's Debug: Log writes one line to standard output (numbers in the
// invariant culture).
namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) =>
            System.Console.Out.WriteLine(message == null ? "Null" : message is System.IFormattable f ? f.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : message.ToString());
    }
}
