using TeldeVio;
using TowerDefense.Towers;
using UnityEngine;

namespace TowerDefense.UI.HUD
{
    /// <summary>
    /// The preview of a tower being placed or dragged. During a drag it remembers the grid cell it
    /// is over, (-1, -1) for none; a bomb tower's ghost can show its attack area.
    /// </summary>
    public class TowerPlacementGhost : MonoBehaviour
    {
        public Renderer ghostRenderer;
        public Material validMaterial;
        public Material invalidMaterial;
        /// <summary>
        /// A unit-diameter disc, scaled to the bomb's reach.
        /// </summary>
        public GameObject attackArea;

        public int gridPositionX = -1;
        public int gridPositionY = -1;

        public Tower controller { get; private set; }

        public Collider ghostCollider { get; private set; }

        protected virtual void Awake()
        {
            ghostCollider = GetComponent<Collider>();
        }

        public virtual void Initialize(Tower tower)
        {
            controller = tower;
        }

        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }

        public virtual void Move(Vector3 worldPosition, Quaternion rotation, bool validLocation)
        {
            transform.position = worldPosition;
            transform.rotation = rotation;
            if (ghostRenderer != null)
            {
                ghostRenderer.sharedMaterial = validLocation ? validMaterial : invalidMaterial;
            }
        }

        public void SetGridPosition(int x, int y)
        {
            gridPositionX = x;
            gridPositionY = y;
        }

        /// <summary>
        /// The reach is atcmod[1] of the bomb skill at this level, as AgentInsManager.ExecBombAttack
        /// reads it; towerLevel is zero-based.
        /// </summary>
        public void SetAttackArea(int towerLevel, int elfId)
        {
            skilllevelinfo info = JsonDataCenter.GetSkillLevelInfo(elfId, towerLevel + 1);
            if (info == null || info.atcmod.Count < 2)
            {
                return;
            }
            attackArea.transform.localScale = Vector3.one * (2f * info.atcmod[1]);
            attackArea.SetActive(true);
        }

        public void fadeOutAttackArea()
        {
            attackArea.SetActive(false);
        }
    }
}
