// Stand-ins for the Wi store and Verizon billing SDK wrappers: nothing is ever paid for here.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class WiGameWrapper
{
    static Dictionary<string, int> s_items = new Dictionary<string, int>();

    public static int GetItemNum(string itemName)
    {
        int num;
        return s_items.TryGetValue(itemName, out num) ? num : 0;
    }

    public static bool UseItem(string itemName)
    {
        if (GetItemNum(itemName) <= 0)
            return false;
        s_items[itemName]--;
        return true;
    }

    // Only a test puts bought items into the store.
    public static void AddItem(string itemName, int num) { s_items[itemName] = GetItemNum(itemName) + num; }
}

public static class VerizonWrapper
{
    // The purchase is never paid: the store answers "no" to the listener.
    public static void VerizonBuyItem(UIShop.BankButtonType type)
    {
        Console.WriteLine("Verizon purchase " + type + ": unpaid");
        GameObject.Find("NativeCodeListener").SendMessage("BuyVerizonItemReslutNo", type.ToString());
    }
}

public class BlurEffect : MonoBehaviour { }
