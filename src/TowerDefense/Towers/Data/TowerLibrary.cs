/*
 * A ScriptableObject asset holding an ordered list of tower prefabs. It exposes them by index, by
 * count and by enumeration, so callers can loop over the asset with foreach.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TowerDefense.Towers.Data
{
    /// <summary>
    /// The ordered tower prefabs a level offers; slots 0-9 answer the number keys 1-9 and 0.
    /// </summary>
    [CreateAssetMenu(fileName = "TowerLibrary.asset", menuName = "TowerDefense/Tower Library", order = 1)]
    public class TowerLibrary : ScriptableObject, IEnumerable<Tower>
    {
        public List<Tower> configurations = new List<Tower>();

        public Tower this[int index]
        {
            // Indexing goes straight to the list, so an index out of range throws.
            get { return configurations[index]; }
        }

        public int Count
        {
            get { return configurations.Count; }
        }

        public IEnumerator<Tower> GetEnumerator()
        {
            return configurations.GetEnumerator();
        }

        /// <summary>
        /// The non-generic enumerator forwards to the typed one.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(Tower item)
        {
            configurations.Add(item);
        }
    }
}
