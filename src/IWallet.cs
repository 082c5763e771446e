/// <summary>
/// A coin balance; PaymentService passes a negative count to take coins away.
/// </summary>
public interface IWallet
{
    int GetBalance();
    void AddBalance(int count);
}
