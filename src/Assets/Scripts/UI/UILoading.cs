using UnityEngine;

public class UILoading : MonoBehaviour
{
    // "Single", "Mulit_Lan" or "Mulit_Wan": how the level being loaded is played.
    public static string GAME_MODE = "Single";
}
