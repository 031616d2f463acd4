/*
 * Connects InputController drag events to the GameUI on the same object. Starting a drag tries to
 * pick up the tower under the pointer, dragging moves its ghost, and release ends the tower drag.
 * The last two act only while GameUI reports isBuilding, which means a tower was picked up.
 */
using Core.Input;
using UnityEngine;

namespace TowerDefense.Input
{
    /// <summary>
    /// Maps the mouse to the GemBattle HUD: a drag picks up the tower under the pointer, moves its
    /// ghost and drops it, which merges or moves it.
    /// </summary>
    [RequireComponent(typeof(TowerDefense.UI.HUD.GameUI))]
    public class TowerDefenseKeyboardMouseInput : KeyboardMouseInput
    {
        TowerDefense.UI.HUD.GameUI m_GameUI;

        protected override void OnEnable()
        {
            base.OnEnable();
            m_GameUI = GetComponent<TowerDefense.UI.HUD.GameUI>();

            // Subscriptions are made only if an InputController exists when this component is
            // enabled; otherwise the component receives no drags until it is enabled again.
            if (InputController.instanceExists)
            {
                InputController input = InputController.instance;
                input.startedDrag += OnStartDrag;
                input.dragged += OnDrag;
                input.released += OnEndDrag;
            }
        }

        protected override void OnDisable()
        {
            // With no controller there is nothing to unsubscribe.
            if (!InputController.instanceExists)
            {
                return;
            }
            InputController input = InputController.instance;
            input.startedDrag -= OnStartDrag;
            input.dragged -= OnDrag;
            input.released -= OnEndDrag;
        }

        protected virtual void OnStartDrag(PointerActionInfo pointer)
        {
            m_GameUI.TrySelectTower(pointer);
            // isBuilding is checked after TrySelectTower, so a successful pick moves its ghost in
            // the same event.
            if (m_GameUI.isBuilding)
            {
                m_GameUI.TryMoveGhost(pointer, false);
            }
        }

        protected override void OnDrag(PointerActionInfo pointer)
        {
            if (m_GameUI.isBuilding)
            {
                m_GameUI.TryMoveGhost(pointer, false);
            }
        }

        protected void OnEndDrag(PointerActionInfo pointer)
        {
            if (m_GameUI.isBuilding)
            {
                m_GameUI.onEndTowerDrag(pointer);
            }
        }
    }
}
