using UnityEngine;

namespace TowerDefense.Nodes
{
    /// <summary>
    /// A point on a lane. The next node comes from a FixedNodeSelector on the same object; the
    /// lane's last node, the home base, has none.
    /// </summary>
    public class Node : MonoBehaviour
    {
        /// <summary>
        /// True for the nodes of the opponent's board.
        /// </summary>
        public bool bOpponentSide;

        /// <summary>
        /// Half the side of the square around the node where agents spawn.
        /// </summary>
        public float areaRadius;

        public Node GetNextNode()
        {
            FixedNodeSelector selector = GetComponent<FixedNodeSelector>();
            return selector != null ? selector.GetNextNode() : null;
        }

        public Vector3 GetRandomPointInNodeArea()
        {
            return transform.position + new Vector3(Random.Range(-areaRadius, areaRadius), 0f, Random.Range(-areaRadius, areaRadius));
        }
    }
}
