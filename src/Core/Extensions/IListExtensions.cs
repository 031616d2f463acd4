using System.Collections.Generic;

namespace Core.Extensions {
    public static class IListExtensions {
        /// <summary>
        /// Moves currentIndex to the next element and returns true. At the end it returns false and
        /// leaves the index alone, unless wrap sends it back to 0.
        /// </summary>
        public static bool Next<T>(this IList<T> elements, ref int currentIndex, bool wrap = false) {
            if (elements.Count == 0) {
                return false;
            }
            int next = currentIndex + 1;
            if (next >= elements.Count) {
                if (!wrap) {
                    return false;
                }
                next = 0;
            }
            currentIndex = next;
            return true;
        }
    }
}
