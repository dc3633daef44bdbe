/*
 * Stands for the project's hidden strings: the numbered look-ups that keep its own texts from a
 * reader. The texts are not part of this code, so each look-up answers the id's own digits, the
 * same id always giving the same text.
 */
namespace ResourceStrings
{
    internal static class FeatureGate
    {
        internal static string GetString(int id)
        {
            return id.ToString();
        }

        /// <summary>
        /// Guards the bodies of CommonMethods' copy methods: 32 and 36 answer false, 40 and 44 true,
        /// so each guarded body runs.
        /// </summary>
        internal static bool Check(int id)
        {
            return id >= 40;
        }
    }
}
