using System.Collections.Generic;
using UnityEngine;

namespace TowerDefense.Nodes
{
    /// <summary>
    /// Always leads to the first linked node; replacing linkedNodes[0] redirects the lane.
    /// </summary>
    public class FixedNodeSelector : MonoBehaviour
    {
        public List<Node> linkedNodes = new List<Node>();

        /// <summary>
        /// Null without linked nodes.
        /// </summary>
        public Node GetNextNode()
        {
            return linkedNodes.Count > 0 ? linkedNodes[0] : null;
        }
    }
}
