// Stand-in for China Mobile's billing SDK (CmBillingAndroid): initialisation and the "more games" page print one line.
using System;
using UnityEngine;

public class CmBillingAndroid
{
    public static readonly CmBillingAndroid Instance = new CmBillingAndroid();
    public bool m_musicEnabled = true;

    public void InitializeApp(string gameName, string company, string servicePhone) { Console.WriteLine("CmBilling init " + gameName + " " + company + " " + servicePhone); }
    public void ViewMoreGame() { Console.WriteLine("CmBilling more games"); }
}

public static class CmBillingAndroidDemo
{
    // The carrier's music switch decides whether the game starts with sound.
    public static void CheckGameBackgroundMusic()
    {
        if (!CmBillingAndroid.Instance.m_musicEnabled)
            AudioListener.volume = 0;
    }
}
