// Stand-in for the ad and billing services (the object tagged ads_obj): an ad is only logged,
// and a purchase answers unpaid. Only a test's own call may set it paid.
using UnityEngine;

public class ads_manager : MonoBehaviour
{
    internal bool paid;

    public void start_ad()
    {
        if (!paid)
            Debug.Log("ad shown");
    }

    public void buy_remove_ads()
    {
        Debug.Log(paid ? "remove ads: paid" : "remove ads: not paid");
    }
}
