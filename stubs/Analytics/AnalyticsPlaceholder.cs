// Stand-in for Unity Analytics, not the real SDK. The game only has `using UnityEngine.Analytics;`
// and calls nothing, so this empty placeholder just makes the namespace exist.
namespace UnityEngine.Analytics
{
    internal static class AnalyticsPlaceholder
    {
    }
}
