/*
 * Extends the input scheme switcher so that while the EndlessGameUI singleton is Paused, the base
 * per-frame update is skipped and the current scheme is deactivated; any later state change
 * reactivates it. The state-change handler is attached in Start and detached in OnDestroy.
 */
#region Namespaces

using TowerDefense.UI.HUD;

#endregion

namespace TowerDefense.UI
{
    /// <summary>
    /// Deactivates input schemes when the game is paused
    /// </summary>
    public class EndlessTowerDefenseInputSchemeSwitcher : Core.Input.InputSchemeSwitcher
    {
        #region Properties

        public bool isPaused => Core.Utilities.Singleton<EndlessGameUI>.instance.state == EndlessGameUI.State.Paused;

        #endregion

        #region Protected methods

        protected virtual void Start()
        {
            // Subscribes only if the UI singleton already exists at Start; a singleton created
            // later gets no handler from this component.
            if (Core.Utilities.Singleton<EndlessGameUI>.instanceExists) Core.Utilities.Singleton<EndlessGameUI>.instance.stateChanged += OnUIStateChanged;
        }


        protected override void Update()
        {
            if (isPaused) return;

            base.Update();
        }


        protected virtual void OnDestroy()
        {
            if (Core.Utilities.Singleton<EndlessGameUI>.instanceExists) Core.Utilities.Singleton<EndlessGameUI>.instance.stateChanged -= OnUIStateChanged;
        }

        #endregion

        #region Private methods

        private void OnUIStateChanged(EndlessGameUI.State oldState, EndlessGameUI.State newState)
        {
            if (m_CurrentScheme == null) return;

            if (newState == EndlessGameUI.State.Paused)
                m_CurrentScheme.Deactivate();
            else
                m_CurrentScheme.Activate();
        }

        #endregion
    }
}
