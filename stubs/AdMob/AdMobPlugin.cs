// Stand-in for the AdMob banner plug-in: it only records whether the banner is shown; no ad is shown.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
    public static bool admobShow;

    public void Show()
    {
        admobShow = true;
    }

    public void Hide()
    {
        admobShow = false;
    }
}
