using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TowerDefense.Towers.Data
{
    /// <summary>
    /// The ordered tower prefabs a level offers; slots 0-9 answer the number keys 1-9 and 0.
    /// </summary>
    [CreateAssetMenu(fileName = "TowerLibrary.asset", menuName = "TowerDefense/Tower Library", order = 1)]
    public class TowerLibrary : ScriptableObject, IList<Tower>
    {
        public List<Tower> configurations = new List<Tower>();

        public Tower this[int index]
        {
            get { return configurations[index]; }
            set { configurations[index] = value; }
        }

        public int Count
        {
            get { return configurations.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public IEnumerator<Tower> GetEnumerator()
        {
            return configurations.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(Tower item)
        {
            return configurations.IndexOf(item);
        }

        public void Insert(int index, Tower item)
        {
            configurations.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            configurations.RemoveAt(index);
        }

        public void Add(Tower item)
        {
            configurations.Add(item);
        }

        public void Clear()
        {
            configurations.Clear();
        }

        public bool Contains(Tower item)
        {
            return configurations.Contains(item);
        }

        public void CopyTo(Tower[] array, int arrayIndex)
        {
            configurations.CopyTo(array, arrayIndex);
        }

        public bool Remove(Tower item)
        {
            return configurations.Remove(item);
        }
    }
}
