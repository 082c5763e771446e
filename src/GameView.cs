/*
 * Drives one game tile. Initialization sets the icon, cost and lock badge, then subscribes to the
 * button and to ScreenStateChanged. Clicking a locked tile asks PaymentService for payment, which
 * answers through SuccessPay or FailPay. Clicking an unlocked tile opens the game in the web view.
 * DestroyGame removes both subscriptions before destroying the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView : MonoBehaviour, IGameScreen
{
    [SerializeField] private Button _buttonGame;
    [SerializeField] private Image _icoGame;
    [SerializeField] private Text _costField;
    [SerializeField] private GameObject _lockerInfo;

    private GameItem _infoGame;

    private Vector3[] sizeLock = {new Vector3(0.8f, 0.8f, 1), new Vector3(1.24f, 1.24f, 1)};

    /// <summary>
    /// Becomes true for an unlocked item or after a successful payment, and ClickButton branches on
    /// it.
    /// </summary>
    private bool state;

    public Button buttonGame => _buttonGame;
    public Image icoGame => _icoGame;
    public Text CostField => _costField;

    public void Initialization(GameItem info, ScreenState stateScreen)
    {
        if (info == null)
        {
            Debug.LogError("game info is null");
            return;
        }

        _infoGame = info;
        _icoGame.sprite = ResourcesManager.GetIcon(info.NameIco);
        _buttonGame.onClick.AddListener(ClickButton);

        EventBus.AddListener(EventBus.ScreenStateChanged, UpdateScale);

        _costField.text = info.Cost.ToString();

        if (info.Locked == false)
        {
            _lockerInfo.SetActive(false);
            state = true;
        }

        // Sets the badge size once for the starting state, and later changes arrive through
        // ScreenStateChanged.
        UpdateScale(stateScreen);
    }

    public void ClickButton()
    {
        if (state == false)
            PaymentService.ProcessPayment(_infoGame.Cost, this);
        else
        {
            GameCore.GameActive = GameCategory.Slots;
            GameCore.Instance.WebView.CreateGameSlot(ProductConstants.GameName, $"https://games.example/{_infoGame.UrlGame}", null, null, false);
        }
    }

    public void SuccessPay()
    {
        state = true;
        _lockerInfo.SetActive(false);

        EventBus.Broadcast(EventBus.GameUnlocked, _infoGame.Id);
    }

    public void FailPay()
    {
        Debug.LogError("Popup");
    }

    public void UpdateScale(object data)
    {
        // The payload is unboxed as int before the enum cast.
        var value = (ScreenState) (int) data;

        // Landscape gets the smaller 0.8 badge, every other state 1.24.
        var landscape = value == ScreenState.Landscape;

        _lockerInfo.GetComponent<RectTransform>().localScale = landscape ? sizeLock[0] : sizeLock[1];
    }

    public void DestroyGame()
    {
        EventBus.RemoveListener(EventBus.ScreenStateChanged, UpdateScale);
        _buttonGame.onClick.RemoveListener(ClickButton);
        Destroy(gameObject);
    }
}
