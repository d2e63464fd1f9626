// Stand-in for the ad plug-in: the component on the object named AdmobVNTISObject, which Menu's
// Start button asks to hide the banner. No ad is shown or served.
using UnityEngine;

public class AdmobVNTISObject : MonoBehaviour
{
    public bool bannerHidden;

    public void hideBanner()
    {
        bannerHidden = true;
        Debug.Log("ad banner hidden");
    }
}
