/*
 * Stops input scheme switching while the game UI is paused, and turns the current scheme off on
 * pause and back on for any other state. Update skips the base switching while paused. Start and
 * OnDestroy attach and detach the state handler only if GameUI exists at that moment.
 */
using Core.Input;
using Core.Utilities;
using TowerDefense.UI.HUD;

namespace TowerDefense.UI
{
    public class TowerDefenseInputSchemeSwitcher : InputSchemeSwitcher
    {
        public bool isPaused => GameUI.instanceExists && GameUI.instance.state == GameUI.State.Paused;
        
        protected virtual void Start()
        {
            if(GameUI.instanceExists)
                GameUI.instance.stateChanged += OnUIStateChanged;
        }

        protected override void Update()
        {
            if(isPaused) return;
            
            base.Update();
        }

        protected virtual void OnDestroy()
        {
            if(GameUI.instanceExists)
                GameUI.instance.stateChanged -= OnUIStateChanged;
        }
        
        private void OnUIStateChanged(GameUI.State oldState, GameUI.State newState)
        {
            if(m_CurrentScheme == null) return;
            
            if(newState == GameUI.State.Paused)
                m_CurrentScheme.Deactivate(data: null);
            else
                m_CurrentScheme.Activate(data: null);
        }
    }
}
