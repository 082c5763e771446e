public static class PaymentService
{
    /// <summary>
    /// Pays the cost in coins from the player's wallet; without enough coins nothing is taken and
    /// the screen hears FailPay.
    /// </summary>
    public static void ProcessPayment(int cost, IGameScreen screen)
    {
        IWallet wallet = GameCore.Instance.UserData;
        if (wallet.GetBalance() >= cost)
        {
            wallet.AddBalance(-cost);
            screen.SuccessPay();
        }
        else
        {
            screen.FailPay();
        }
    }
}
