/*
 * Turns string messages from native platform code into currency grants, UI updates, analytics
 * events and gameplay input. Awake gives the object its class name and keeps it alive across
 * scenes, so callers that address it by name keep reaching it. Store success handlers either parse
 * a quantity from the message (BuySuccess) or pass an item name and count to SendMoneyToUser.
 * SendMoneyToUser maps soft_N to CoinNumber[N-1] gold and hard_N to GemNumber[N-1] silicon. Some
 * stores' result messages carry no usable item, so those handlers read the static LAST_BUY_ITEM_ID
 * or BuyItemName, which must already hold the purchased name. The remaining declarations are
 * delegates, interfaces and enums with no behavior.
 */
using UnityEngine;

public class NativeCodeListener : MonoBehaviour
{
    /// <summary>
    /// Read only by the CMGC and CMMM success handlers. If it is still empty when a result arrives,
    /// SendMoneyToUser returns at its guard and nothing is granted.
    /// </summary>
    public static string LAST_BUY_ITEM_ID = string.Empty;
    /// <summary>
    /// Read only by the Verizon and Tstore success handlers, which ignore the item id they receive
    /// and grant one unit of this name instead.
    /// </summary>
    public static string BuyItemName = string.Empty;
    private void Awake()
    {
        // GetType().ToString() yields "NativeCodeListener" because the class has no namespace, so
        // the object's name always equals the class name.
        gameObject.name = GetType().ToString();
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {}
    private void EarnGemViaTapjoy(string str)
    {}
    /// <summary>
    /// Expects the keyword followed by a number, for example "gems17", which adds 17 silicon.
    /// Everything after the first occurrence of the keyword must parse as an int, or no currency is
    /// granted, though the revive UI is still told the purchase succeeded.
    /// </summary>
    private void BuySuccess(string str)
    {
        // Gem is tested first, so a message containing both keywords is treated as a gem purchase.
        if(str.Contains(PurchaseManager.Gem))
        {
            int quantity = 0;
            if(int.TryParse(str.Substring(str.IndexOf(PurchaseManager.Gem) + PurchaseManager.Gem.Length), out quantity))
            {
                DataCache.CurrentPlayerInfo.AddSilicon(quantity);
                FlurryManager.LogEventWithPara("EarnCurrency", ""+quantity, "GemViaIap");
            }
            if (UIGameManager.Active)
                UIGameManager.Active.ReviveBuySuccess(true);
        }
        else if(str.Contains(PurchaseManager.Coin))
        {
            int quantity = 0;
            if(int.TryParse(str.Substring(str.IndexOf(PurchaseManager.Coin) + PurchaseManager.Coin.Length), out quantity))
            {
                DataCache.CurrentPlayerInfo.AddGold(quantity);
                FlurryManager.LogEventWithPara("EarnCurrency", ""+quantity, "CoinViaIap");
            }
            if (UIGameManager.Active)
                UIGameManager.Active.ReviveBuySuccess(true);
        }

        // Runs for every message, including one that matches neither keyword, so the shop reports
        // success even when no currency was added.
        if (UIShop.Active)
            UIShop.Active.ShowBuyResult(true, "success" + str);
    }
    /// <summary>
    /// Both screens are notified because a purchase can start from either the shop or the revive
    /// prompt.
    /// </summary>
    private void BuyFailure(string str)
    {
        if (UIShop.Active)
            UIShop.Active.ShowBuyResult(false, "failure" + str);
        if (UIGameManager.Active)
            UIGameManager.Active.ReviveBuySuccess(false);
    }
    /// <summary>
    /// Expects at least three '|' fields: a keyword plus quantity, a currency text, and a number.
    /// For example, "coins10000|$|0.99" gives itemCoin "coins", quantity 10000 and price "$0.99".
    /// Fewer fields throw on split[1] or split[2].
    /// </summary>
    private void RefreshPrice(string str)
    {
        if(UIShop.Active)
        {
            string[] split = str.Split('|');
            string itemCoin = string.Empty;
            int itemQuantity = -1;
            // Coin is tested before Gem here, the reverse of BuySuccess.
            if(split[0].Contains(PurchaseManager.Coin))
            {
                itemCoin = PurchaseManager.Coin;
                int.TryParse(split[0].Substring(split[0].IndexOf(PurchaseManager.Coin) + PurchaseManager.Coin.Length), out itemQuantity);
            }
            else if(split[0].Contains(PurchaseManager.Gem))
            {
                itemCoin = PurchaseManager.Gem;
                int.TryParse(split[0].Substring(split[0].IndexOf(PurchaseManager.Gem) + PurchaseManager.Gem.Length), out itemQuantity);
            }
            else
            {
                // Unknown products are skipped silently, without touching the shop.
                return;
            }

            // A negative parsed quantity, as from "coins-5", is ignored.
            if(itemQuantity > -1)
            {
                // The third field round-trips through float.Parse, so formatting can change. For
                // example, "1.00" becomes "1", giving "$1". A non-numeric value throws.
                string price = split[1] + float.Parse(split[2]);
                UIShop.Active.RefreshPrice(itemCoin, itemQuantity, price);
            }
        }
    }

    /// <summary>
    /// Unity passes true when the app goes to the background and false when it returns. The
    /// analytics session is closed or reopened to match.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            FlurryAgent.Instance.onEndSession();
            Debug.Log("pause true");
        }
        else
        {
            FlurryAgent.Instance.onStartSession(Global.FlurryAndroidUseId);
            Debug.Log("pause false");
        }

        if (!pause)
        {
            // Logged only on resume, with the local hour, so each return to the app counts as a
            // new game session.
            FlurryManager.LogEventWithPara("StartGameSession", Global.GetLocalHourTime(), "Enter Game");
        }
    }

    public void OnApplicationQuit()
    {
        FlurryAgent.Instance.onEndSession();
    }

    /// <summary>
    /// GetKey is true every frame while a key is held, so holding a key logs once per frame.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.Menu))
            Debug.Log("KeyCode.Menu");

        if (Input.GetKey(KeyCode.Escape))
            Debug.Log("KeyCode.Escape");

        if (Input.GetKey(KeyCode.Home))
            Debug.Log("KeyCode.Home");
    }
    #region wiStore
    /// <summary>
    /// Expects "itemName|count". For "hard_2|3", it consumes the item up to three times and stops
    /// at the first failed use. If two uses succeed, 2 × GemNumber[1] = 34 silicon is granted. A
    /// non-numeric count makes int.Parse throw.
    /// </summary>
    void BuyWiItemReslutOk(string param)
    {
        string[] param_s = param.Split('|');
        if (param_s.Length >= 2)
        {
            int buynum = int.Parse(param_s[1]);
            int iUseOk = 0;
            for (int i = 0; i < buynum; ++i )
            {
                if(WiGameWrapper.UseItem(param_s[0]))
                {
                    ++iUseOk;
                }
                else
                {
                    break;
                }
            }
            SendMoneyToUser(param_s[0], iUseOk);
        }
    }

    /// <summary>
    /// Consumes every unit the wrapper reports for each of the twelve pack names and grants
    /// currency for the uses that succeed. Unlike BuyWiItemReslutOk, a failed use does not stop the
    /// loop.
    /// </summary>
    public static void CheckAllUserCost()
    {
        string[] names = new string[]{"soft_1", "soft_2", "soft_3", "soft_4", "soft_5", "soft_6", "hard_1", "hard_2", "hard_3", "hard_4", "hard_5", "hard_6"};

        foreach (string name in names)
        {
            int itemNum = WiGameWrapper.GetItemNum(name);
            int iUseOk = 0;
            for (int i = 0; i < itemNum; ++i )
            {
                if(WiGameWrapper.UseItem(name))
                {
                    ++iUseOk;
                }
            }
            SendMoneyToUser(name, iUseOk);
        }
    }

    /// <summary>
    /// Shared grant path for every store. The guard means an empty name or a non-positive count
    /// does nothing at all, including no UI feedback.
    /// </summary>
    static void SendMoneyToUser(string name, int buynum)
    {
        if(name == string.Empty || buynum <= 0)
            return;

        // Shown before the name is matched, so an unrecognised name still shows shop success and
        // refreshes the text, but grants and logs nothing.
        if (UIShop.Active)
            UIShop.Active.ShowBuyResult(true, string.Empty);
        string sName = name;
        int iItemType = -1;
        int iAllMoney = 0;

        #region send money to User
        // The name's suffix N selects index N-1. For example, "soft_3" with buynum 2 adds 70000 ×
        // 2 = 140000 gold.
        if (sName == "soft_1")
        {
            DataCache.CurrentPlayerInfo.AddGold(PurchaseManager.CoinNumber[0] * buynum);
            iItemType = 1;
            iAllMoney = PurchaseManager.CoinNumber[0] * buynum;
        }
        else if (sName == "soft_2")
        {
            DataCache.CurrentPlayerInfo.AddGold(PurchaseManager.CoinNumber[1] * buynum);
            iItemType = 1;
            iAllMoney = PurchaseManager.CoinNumber[1] * buynum;
        }
        else if (sName == "soft_3")
        {
            DataCache.CurrentPlayerInfo.AddGold(PurchaseManager.CoinNumber[2] * buynum);
            iItemType = 1;
            iAllMoney = PurchaseManager.CoinNumber[2] * buynum;
        }
        else if (sName == "soft_4")
        {
            DataCache.CurrentPlayerInfo.AddGold(PurchaseManager.CoinNumber[3] * buynum);
            iItemType = 1;
            iAllMoney = PurchaseManager.CoinNumber[3] * buynum;
        }
        else if (sName == "soft_5")
        {
            DataCache.CurrentPlayerInfo.AddGold(PurchaseManager.CoinNumber[4] * buynum);
            iItemType = 1;
            iAllMoney = PurchaseManager.CoinNumber[4] * buynum;
        }
        else if (sName == "soft_6")
        {
            DataCache.CurrentPlayerInfo.AddGold(PurchaseManager.CoinNumber[5] * buynum);
            iItemType = 1;
            iAllMoney = PurchaseManager.CoinNumber[5] * buynum;
        }
        else if (sName == "hard_1")
        {
            DataCache.CurrentPlayerInfo.AddSilicon(PurchaseManager.GemNumber[0] * buynum);
            iItemType = 2;
            iAllMoney = PurchaseManager.GemNumber[0] * buynum;
        }
        else if (sName == "hard_2")
        {
            DataCache.CurrentPlayerInfo.AddSilicon(PurchaseManager.GemNumber[1] * buynum);
            iItemType = 2;
            iAllMoney = PurchaseManager.GemNumber[1] * buynum;
        }
        else if (sName == "hard_3")
        {
            DataCache.CurrentPlayerInfo.AddSilicon(PurchaseManager.GemNumber[2] * buynum);
            iItemType = 2;
            iAllMoney = PurchaseManager.GemNumber[2] * buynum;
        }
        else if (sName == "hard_4")
        {
            DataCache.CurrentPlayerInfo.AddSilicon(PurchaseManager.GemNumber[3] * buynum);
            iItemType = 2;
            iAllMoney = PurchaseManager.GemNumber[3] * buynum;
        }
        else if (sName == "hard_5")
        {
            DataCache.CurrentPlayerInfo.AddSilicon(PurchaseManager.GemNumber[4] * buynum);
            iItemType = 2;
            iAllMoney = PurchaseManager.GemNumber[4] * buynum;
        }
        else if (sName == "hard_6")
        {
            DataCache.CurrentPlayerInfo.AddSilicon(PurchaseManager.GemNumber[5] * buynum);
            iItemType = 2;
            iAllMoney = PurchaseManager.GemNumber[5] * buynum;
        }
        #endregion

        // buynum is known to be positive after the guard, so the division is defined. It recovers
        // the per-pack amount, 70000 in the example above.
        int iMoneyEveryBuy = iAllMoney / buynum;
        // iItemType stays -1 when no name matched, so the revive screen is told only about real
        // grants.
        if (iItemType > 0 && UIGameManager.Active)
            UIGameManager.Active.ReviveBuySuccess(true);

        // Produces parameters such as "Value:70000Num:2".
        if (iItemType == 1)
            FlurryManager.LogEventWithPara("EarnCurrency", "Value:" + iMoneyEveryBuy + "Num:" + buynum, "CoinViaIap");
        else if (iItemType == 2)
            FlurryManager.LogEventWithPara("EarnCurrency", "Value:" + iMoneyEveryBuy + "Num:" + buynum, "GemViaIap");

        if (UIShop.Active)
            UIShop.Active.UpdateText();
    }

    void BuyWiItemCancell()
    {
    }

    /// <summary>
    /// The parameter is ignored. Both screens receive a plain failure.
    /// </summary>
    void BuyWiItemReslutNo(string param)
    {
        if (UIShop.Active)
            UIShop.Active.ShowBuyResult(false, string.Empty);
        if (UIGameManager.Active)
            UIGameManager.Active.ReviveBuySuccess(false);
    }
    #endregion

    #region verizon
    /// <summary>
    /// The itemId argument is not used. Exactly one unit of BuyItemName is granted, and the
    /// character screen is told both that the item was bought and that the confirmation finished.
    /// </summary>
    private void BuyVerizonItemReslutOk(string itemId)
    {
        SendMoneyToUser(BuyItemName, 1);
        if(UICharacterSelect.Active)
            UICharacterSelect.Active.BuyIapItem(true);

        if(UICharacterSelect.Active)
            UICharacterSelect.Active.PurchaseConfirmFinished();
    }
    
    /// <summary>
    /// Passes the item id to the shop's failure message and releases the character screen's
    /// confirmation state, mirroring the success path.
    /// </summary>
    private void BuyVerizonItemReslutNo(string itemId)
    {
        if (UIShop.Active)
            UIShop.Active.ShowBuyResult(false, itemId);
        if (UIGameManager.Active)
            UIGameManager.Active.ReviveBuySuccess(false);

        if(UICharacterSelect.Active)
            UICharacterSelect.Active.PurchaseConfirmFinished();
    }

    void VerizonTestMessage(string message)
    {
    }

    /// <summary>
    /// Only the exact string "1" maps to 2. Every other value, including empty, maps to 1.
    /// </summary>
    void VerizonCheckLicense(string result)
    {
        if (result == "1")
            Movies.ProcessVerizonCheck(2);
        else
            Movies.ProcessVerizonCheck(1);
    }
    #endregion

    #region cmgc
    /// <summary>
    /// The parameter is ignored. The item comes from LAST_BUY_ITEM_ID, and a single unit is
    /// granted.
    /// </summary>
    private void BuyCMGCItemReslutOk(string param)
    {
        SendMoneyToUser(LAST_BUY_ITEM_ID, 1);
    }

    private void BuyCMGCItemReslutNo(string param)
    {
        if (UIShop.Active)
            UIShop.Active.ShowBuyResult(false, string.Empty);
        if (UIGameManager.Active)
            UIGameManager.Active.ReviveBuySuccess(false);
    }
    #endregion

    #region Tstore
    /// <summary>
    /// Same grant as the Verizon path, but PurchaseConfirmFinished is not called here.
    /// </summary>
    void BuyTstoreItemReslutOk(string itemId)
    {
        SendMoneyToUser(BuyItemName, 1);
        if(UICharacterSelect.Active)
            UICharacterSelect.Active.BuyIapItem(true);
    }

    private void BuyTstoreItemReslutNo(string itemId)
    {
        if (UIShop.Active)
            UIShop.Active.ShowBuyResult(false, itemId);
        if (UIGameManager.Active)
            UIGameManager.Active.ReviveBuySuccess(false);
    }
    #endregion

    #region joystick api variables
    public void PauseGame()
    {
        if(UIGameManager.Active)
            UIGameManager.Active.PauseGame();
    }

    public void UnPauseGame()
    {
        if(UIGameManager.Active)
            UIGameManager.Active.UnPauseGame();
    }

    /// <summary>
    /// The string must be an integer, or int.Parse throws before the UI check.
    /// </summary>
    public void UseSkill(string strIndex)
    {
        int index = int.Parse(strIndex);
        if(UIGameManager.Active)
            UIGameManager.Active.UseSkill(index);
    }
    
    /// <summary>
    /// Requires both a game UI and a level to be active.
    /// </summary>
    public void ChangeEquip()
    {
        if(UIGameManager.Active && LevelInfo.Active)
            LevelInfo.Active.ChangeEquip();
    }

    /// <summary>
    /// Expects "x|y", for example "0.5|-1", which sets the shared joystick speed to (0.5, -1). The
    /// input is ignored when there is no game UI or the joystick is disabled. A non-numeric part
    /// makes float.Parse throw after x may already have been written.
    /// </summary>
    public void SetSpeed(string strSpeed)
    {
        if(UIGameManager.Active == null || !UIGameManager.Active.IsJoystickEnabled())
            return;

        string[] arrSpeed = strSpeed.Split('|');
        if(arrSpeed.Length != 2)
        {
            Debug.Log("arrSpeed.Length!=2");
            return;
        }

        UserControlPlay.m_speedJoystick.x = float.Parse(arrSpeed[0]);
        UserControlPlay.m_speedJoystick.y = float.Parse(arrSpeed[1]);
    }
    public void JoyStickPressButton(string strKey)
    {
        if(UIGameManager.Active)
            UIGameManager.Active.JoyStickPressButton(strKey);
    }
    #endregion
    #region cmmm
    /// <summary>
    /// Same behavior as the CMGC success handler: the parameter is ignored and one unit of
    /// LAST_BUY_ITEM_ID is granted.
    /// </summary>
    void BuyCMMMItemReslutOk(string param)
    {
        SendMoneyToUser(LAST_BUY_ITEM_ID, 1);
    }

    void BuyCMMMItemReslutNo(string param)
    {
        if (UIShop.Active)
            UIShop.Active.ShowBuyResult(false, string.Empty);
        if (UIGameManager.Active)
            UIGameManager.Active.ReviveBuySuccess(false);
    }

    /// <summary>
    /// The parameter is ignored.
    /// </summary>
    void ExitGame(string param)
    {
        Application.Quit();
    }
    #endregion
}

/// <summary>
/// Holds the keywords that BuySuccess and RefreshPrice search for in native messages, and the six
/// pack amounts per currency used by SendMoneyToUser.
/// </summary>
public class PurchaseManager
{
    public static string ProductIdPrefix = "com.examplestudio.strive";
    public static string Gem = "gems";
    public static string Coin = "coins";
    /// <summary>
    /// Both arrays must keep at least six entries, because pack names soft_6 and hard_6 index
    /// position 5.
    /// </summary>
    public static int[] GemNumber = new int[] {5, 17, 36, 450, 650, 1750};
    public static int[] CoinNumber = new int[] {10000, 33000, 70000, 428000, 683000, 1870000};

    /// <summary>
    /// These entry points do nothing, and each query returns false.
    /// </summary>
    public static void LoadStore()
    {}

    public static bool CanPurchase()
    {
        return false;
    }

    public static bool BuyGem(int num)
    {
        return false;
    }

    public static bool BuyCoin(int num)
    {
        return false;
    }
}
public delegate UnityEngine.Object AssetLoaderDelegate(string path, System.Type type);
/// <summary>
/// Members take values 0, 1, 2 and so on in declaration order, so inserting or reordering a member
/// changes the value of every later one. The same holds for the other data enums below.
/// </summary>
public enum BufferDataEnum : int {
    ID,
    NAME_ID,
    TYPE,
    PERFAB_ID,
    PARAM_1,
    PARAM_2,
    PARAM_3
}
public enum CharacterDataEnum : int {
    ID,
    CHARACTER_TYPE,
    LEVEL,
    UNLOCK_WAVE_LEVEL,
    HP,
    COST
}
public delegate void EZDragDropDelegate(EZDragDropParams parms);
public enum EZDragDropEvent : int {
    Begin,
    Update,
    DragEnter,
    DragExit,
    Cancelled,
    CancelDone,
    Dropped
}
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);
public delegate void EZValueChangedDelegate(IUIObject obj);
public enum FacilitiesDataEnum : int {
    ID,
    TYPE,
    LEVEL,
    UNLOCK_LEVEL,
    UPGRADE_COST,
    HP,
    RADIUS,
    ATTACKPOW,
    ATTACKINTERVAL,
    ATTACKNUM
}
public delegate string GUIDFromPathDelegate(string guid);
public enum GameCenterLeaderboardTimeScope : int {
    Today,
    Week,
    AllTime
}
public delegate string GetAssetPathDelegate(UnityEngine.Object asset);
/// <summary>
/// Each item stores links to its neighbours, so items can form a doubly linked list without a
/// separate node type.
/// </summary>
public interface IEZLinkedListItem<T> {
    T prev { get; set; }
    T next { get; set; }
}
public interface IGUIScriptSelector {
    UnityEngine.MonoBehaviour DrawScriptSelection(UnityEngine.MonoBehaviour script, ref string method);
}
public interface IRadioButton {
    bool Value { get; set; }
    string name { get; set; }
}
public interface ISpriteAggregator {
    void Aggregate(PathFromGUIDDelegate guid2Path, LoadAssetDelegate load, GUIDFromPathDelegate path2Guid);
    UnityEngine.Texture2D[] SourceTextures { get; }
    CSpriteFrame[] SpriteFrames { get; }
    UnityEngine.Material GetPackedMaterial(out string errString);
    CSpriteFrame DefaultFrame { get; }
    void SetUVs(UnityEngine.Rect uvs);
    UnityEngine.GameObject gameObject { get; }
    bool DoNotTrimImages { get; }
}
/// <summary>
/// StepAnim is given a time value and returns a bool. The prev and next links let animatables be
/// chained into a list.
/// </summary>
public interface ISpriteAnimatable {
    bool StepAnim(float time);
    ISpriteAnimatable prev { get; set; }
    ISpriteAnimatable next { get; set; }
}
public interface ISpriteMesh {
    SpriteRoot sprite { get; set; }
    UnityEngine.Texture texture { get; }
    UnityEngine.Material material { get; }
    UnityEngine.Vector3[] vertices { get; }
    UnityEngine.Vector2[] uvs { get; }
    UnityEngine.Vector2[] uvs2 { get; }
    bool UseUV2 { get; set;}
    void Init();
    void UpdateVerts();
    void UpdateUVs();
    void UpdateColors(UnityEngine.Color color);
    void Hide(bool tf);
    bool IsHidden();
}
public interface ISpritePackable {
    UnityEngine.GameObject gameObject { get; }
    TextureAnim[] States { get; set; }
    SpriteRoot.ANCHOR_METHOD Anchor { get; }
    UnityEngine.Color Color { get; set; }
    bool SupportsArbitraryAnimations { get; }
}
public interface IUIContainer : IEZDragDrop, IUIObject {
    void AddChild(UnityEngine.GameObject go);
    void RemoveChild(UnityEngine.GameObject go);
    void AddSubject(UnityEngine.GameObject go);
    void RemoveSubject(UnityEngine.GameObject go);
}
public interface IUseCamera {
    void SetCamera();
    void SetCamera(UnityEngine.Camera c);
    UnityEngine.Camera RenderCamera { get; set; }
}
public enum ItemDataEnum : int {
    ID,
    TYPE,
    LEVEL,
    UNLOCK_WAVELEVEL,
    UPGRADE_MONEY,
    RECOVERY,
    DURATION,
    SHIELD_HP,
    RADIUS,
    ATTACK_POWER,
    SLOW_TIME,
    ATTACK_INTERVAL,
    SKILL_CD
}
public struct KEYBOARD_INFO {
    public UnityEngine.iPhoneKeyboardType type;
    public bool autoCorrect;
    public bool multiline;
    public bool secure;
    public bool alert;
    public bool hideInput;
    public int insert;
}
public delegate UnityEngine.Object LoadAssetDelegate(string path, System.Type type);
public delegate string PathFromGUIDDelegate(string path);
/// <summary>
/// The two values are complementary bit masks: Alien is 0xFFFF0000, the upper 16 bits, and Predator
/// is 0x0000FFFF, the lower 16 bits. Together they cover every bit of a uint without overlap.
/// </summary>
public enum PlayerAttributes : uint
 {
	Alien = uint.MaxValue ^ 65535,
	Predator = 65535
}
public enum SkillDataEnum : int {
    ID,
    TYPE,
    LEVEL,
    UNLOCK_LEVEL,
    UPGRADE_COST,
    DURATION,
    ENERGY_ORB_NUMBER,
    VALKYRIE_NUMBER,
    ATTACK_POWER,
    ATTACK_INTERVAL,
    RADIUS,
    SLOW_TIME,
    SHIELD_HP,
    SKILL_CD
}
public enum TextDataEnum : int {
    ID,
    ENGLISH,
    CHINESE,
    KOREAN,
    TURKEY,
    ARABIC,
    CHINESETRA
}
public enum WaveDataEnum : int {
    ID,
    LEVEL,
    GAIN_MONEY,
}
public enum WeaponDataEnum : int {
    ID,
    CHARACTER_TYPE,
    WEAPON_TYPE,
    LEVEL,
    UNLOCK_WAVE_LEVEL,
    COST,
    ICON,
    ATK_POW,
    ATK_INTERVAL,
    DATA_NUM
}
namespace AstarClasses {
    /// <summary>
    /// Enums in this namespace also number their members from 0 in declaration order, so reordering
    /// members changes any stored numeric value.
    /// </summary>
    public enum CoordinateSystem : int {
        LeftHanded,
        RightHanded
    }
    public enum DebugMode : int {
        Areas,
        Angles,
        H,
        G,
        F
    }
    public enum Formula : int {
        HG,
        H,
        G
    }
    public enum GridGenerator : int {
        Grid,
        Texture,
        Mesh,
        Bounds,
        List,
        Procedural
    }
    public enum Height : int {
        Flat,
        Terrain,
        Raycast
    }
    public enum IsNeighbour : int {
        Eight,
        Four
    }
    public enum LinkType : int {
        Link,
        NodeDisabler,
        NodeEnabler,
        Disabler
    }
    public enum MeshNodePosition : int {
        Edge,
        Center
    }
    public enum PhysicsType : int {
        OverlapSphere,
        TouchSphere,
        TouchCapsule,
        Raycast
    }
    public enum Simplify : int {
        None,
        Full,
        Simple
    }
    public enum UpDown : int {
        Up,
        Down
    }
}
