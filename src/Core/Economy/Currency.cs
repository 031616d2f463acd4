using System;

namespace Core.Economy {
    /// <summary>
    /// An integer wallet. Every change keeps the old amount in lastCurrency and raises
    /// currencyChanged.
    /// </summary>
    public class Currency {
        public int currentCurrency { get; private set; }

        public int lastCurrency { get; private set; }

        public event Action currencyChanged;

        public Currency(int startingCurrency) {
            currentCurrency = startingCurrency;
            lastCurrency = startingCurrency;
        }

        /// <summary>
        /// Negative increments take money away; the amount is not clamped.
        /// </summary>
        public void AddCurrency(int increment) {
            ChangeCurrency(currentCurrency + increment);
        }

        /// <summary>
        /// Pays cost and returns true, or returns false and changes nothing when funds are short.
        /// </summary>
        public bool TryPurchase(int cost) {
            if (!CanAfford(cost)) {
                return false;
            }
            ChangeCurrency(currentCurrency - cost);
            return true;
        }

        public bool CanAfford(int cost) {
            return currentCurrency >= cost;
        }

        void ChangeCurrency(int newCurrency) {
            lastCurrency = currentCurrency;
            currentCurrency = newCurrency;
            if (currencyChanged != null) {
                currencyChanged();
            }
        }
    }
}
