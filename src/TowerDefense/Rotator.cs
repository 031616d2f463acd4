/*
 * Spins the object by adding rotationSpeed degrees to its local angles every frame.
 */
using UnityEngine;

namespace TowerDefense
{
    namespace UI
    {
        public class Rotator : MonoBehaviour
        {
            public Vector3 rotationSpeed;
        
            void Update()
            {
                transform.localEulerAngles += rotationSpeed;
            }
        }
    }
}
