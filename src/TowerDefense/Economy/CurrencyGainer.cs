using System;
using Core.Economy;
using Core.Utilities;

namespace TowerDefense.Economy
{
    /// <summary>
    /// Adds gainAmount to the wallet every gainInterval seconds of ticked time; nothing while
    /// gainAmount is 0.
    /// </summary>
    [Serializable]
    public class CurrencyGainer
    {
        public int gainAmount;
        public float gainInterval = 1f;

        protected Currency m_Currency;
        protected RepeatingTimer m_GainTimer;

        public void Initialize(Currency currency)
        {
            m_Currency = currency;
            m_GainTimer = new RepeatingTimer(gainInterval, Gain);
        }

        public void Tick(float deltaTime)
        {
            if (gainAmount != 0)
            {
                m_GainTimer.Tick(deltaTime);
            }
        }

        protected void Gain()
        {
            m_Currency.AddCurrency(gainAmount);
        }
    }
}
