/*
 * Switches the first linked node of this object's FixedNodeSelector between AllHomeBase[0] and
 * AllHomeBase[1]. Start must run first to cache the selector.
 */
using TowerDefense.Nodes;
using UnityEngine;

namespace TeldeVio
{
    public class EndlessSwitchHomeBase : MonoBehaviour
    {
        FixedNodeSelector selector;
        int homeBaseNum { get; set; } = 5;
        public Node[] AllHomeBase;

        void Start()
        {
            selector = GetComponent<FixedNodeSelector>();
        }

        public void ResetHomeBase()
        {
            selector.linkedNodes[0] = AllHomeBase[0];
        }

        public Node SwitchHomeBase()
        {
            selector.linkedNodes[0] = AllHomeBase[1];
            return selector.linkedNodes[0];
        }
    }
}
