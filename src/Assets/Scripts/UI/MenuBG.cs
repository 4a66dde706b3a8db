using UnityEngine;

// The shop's menu background; its alpha animation is finished unless one is running.
public class MenuBG : MonoBehaviour
{
    public bool AnimateAlphaFinish = true;
}
