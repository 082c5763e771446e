/*
 * Shows the player's coin count and starts a coin purchase. Initialization fills the text and
 * subscribes to the buy button and to CoinsChanged, and OnDestroy removes both subscriptions.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsView : MonoBehaviour
{
    [SerializeField] private Text tf_coins;
    [SerializeField] private Button btn_buy;

    public void Initialization(int coins)
    {
        UpdateCoins(coins);
        btn_buy.onClick.AddListener(BuyCoins);

        EventBus.AddListener(EventBus.CoinsChanged, UpdateCoins);
    }

    private void UpdateCoins(object data)
    {
        // The event payload is cast to int, so CoinsChanged must carry a boxed int.
        tf_coins.text = ((int) data).ToString();
    }

    private void BuyCoins()
    {
        // The result comes back through SuccessBuy or FailBuy, and a success is rebroadcast as
        // CoinsPurchased with the bought item.
        PaymentManager.Instance.BuyCoins(1, SuccessBuy, FailBuy);
    }

    private void SuccessBuy(PayItem item)
    {
        Debug.LogError("SuccesBuy");
        EventBus.Broadcast(EventBus.CoinsPurchased, item);
    }

    private void FailBuy()
    {
        Debug.LogError("fail bay");
    }

    private void OnDestroy()
    {
        btn_buy.onClick.RemoveListener(BuyCoins);
        EventBus.RemoveListener(EventBus.CoinsChanged, UpdateCoins);
    }
}
