/// <summary>
/// PaymentService.ProcessPayment calls one of these to say whether the coins for a cost were paid.
/// </summary>
public interface IGameScreen
{
    void SuccessPay();
    void FailPay();
}
