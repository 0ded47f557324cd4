using System;

namespace AlneZo
{
    /// <summary>
    /// The coin balance, kept in storage. Coins added for the coin collector are also counted there,
    /// so its panel can show what this reward brought in.
    /// </summary>
    public class CoinManager : Singleton<CoinManager>
    {
        private const string CoinsKey = "Coins";

        private int collected;

        public static event Action<int> CoinsUpdated = delegate { };

        public static event Action<int> CollectorUpdated = delegate { };

        public int Coins
        {
            get { return DefaultValues.Int(DatabaseScript.GetDataWithoutKey(CoinsKey, string.Empty), 0); }
            private set { DatabaseScript.SetDataWithoutKey(CoinsKey, value.ToString(), true); }
        }

        /// <summary>
        /// A first run starts with the store settings' DefaultCoins; later runs keep the balance.
        /// </summary>
        public void Reset()
        {
            if (DatabaseScript.GetDataWithoutKey(CoinsKey, string.Empty) == string.Empty)
            {
                Coins = PhoenixStoreModel.DefaultCoins;
            }
            CoinsUpdated(Coins);
        }

        public void AddCoins(int amount, bool toCollector)
        {
            Coins += amount;
            if (toCollector)
            {
                collected += amount;
                CollectorUpdated(collected);
            }
            CoinsUpdated(Coins);
        }

        public void RemoveCoins(int amount)
        {
            Coins -= amount;
            CoinsUpdated(Coins);
        }

        public void ResetCollector()
        {
            collected = 0;
        }
    }
}
