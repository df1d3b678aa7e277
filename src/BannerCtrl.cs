/*
 * Moves a banner's RectTransform between a fixed on-screen anchored position and a serialized
 * hidden one. Start keeps the parent alive across scene loads, publishes this instance statically,
 * then loads "Scene".
 */
using UnityEngine;

public class BannerCtrl : MonoBehaviour {

    public static BannerCtrl component;

    RectTransform _bannerTrfm;

    [SerializeField]
    Vector2 hiddenBannerPos = 500f * Vector2.up;


    /// <summary>
    /// Cached on first access, so SetBanner and HideBanner work even if called before Start.
    /// </summary>
    RectTransform bannerTrfm
    {
        get
        {
            if (_bannerTrfm == null)
            {
                _bannerTrfm = this.gameObject.GetComponent<RectTransform>();
            }
            return _bannerTrfm;
        }
    }

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(transform.parent);
        component = this;
        Application.LoadLevel("Scene");
    }



    // Update is called once per frame
    void Update()
    {

    }

    public void SetBanner()
    {
        this.bannerTrfm.anchoredPosition = new Vector2(-53.84f,-10f);
    }

    public void HideBanner()
    {
        this.bannerTrfm.anchoredPosition = this.hiddenBannerPos;
    }
}
