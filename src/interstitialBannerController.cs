/*
 * Shows a full-screen interstitial image that pauses the game while open. ini must run before
 * Start: it stores the sprite and link, hides the ads banner and starts a real-time delay that
 * reveals the close button. Start then sets the time scale to zero, hides any banner tagged
 * "banner", and sizes the image and close button to the screen height. The static isOpen flag is
 * true from Start until Destroy, which also restores time and the ads banner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class interstitialBannerController : MonoBehaviour
{
    private Sprite sprite;
    private string url;
    [SerializeField]
    private int waitShowCloseBtn;
    [SerializeField]
    GameObject closeBtn;


    Vector2 poscloseBtn;
    Vector2 interstitial;

    private bool _show;
    Rect rect;

    [SerializeField]
    Image image;


    bool needShowSmallBanner;

    bool soundsOn;
    bool bannerShow;

    public static bool isOpen = false;
    public void Start()
    {

        Time.timeScale = 0;




        var _img = image.GetComponent<Image>();
        _img.sprite = sprite;
        _img.SetNativeSize();
        var banner = GameObject.FindGameObjectWithTag("banner");

        if (banner != null)
        {
            bannerShow = banner.GetComponent<bannerController>().isShow();
            banner.GetComponent<bannerController>().show(false);
        }


        // Scaling by height fits the image to the screen: a 1280-high sprite on a 1920-high screen
        // gives 1.5, and the close button grows by the same factor.
        float scale = Screen.height / sprite.rect.height;

        _img.rectTransform.sizeDelta = new Vector2(sprite.rect.width * scale, Screen.height);



       var closeBtnSprite = closeBtn.GetComponent<Image>().sprite;

        closeBtn.GetComponent<RectTransform>().sizeDelta = closeBtnSprite.rect.size * scale;

       isOpen = true;
    }

    public void ini(Sprite sprite, string url)
    {
        if (sprite != null)
        {
            this.sprite = sprite;
            this.url = url;



            Ads.AdsController.HideBanner();


            StartCoroutine(wait(showCloseBtn));
        }
    }

    void showCloseBtn()
    {
        closeBtn.SetActive(true);
    }

    IEnumerator wait(Action callback)
    {
        // Real-time waiting is needed because Start sets timeScale to zero, which would stall a
        // scaled wait.
        yield return new WaitForSecondsRealtime(waitShowCloseBtn);
        Debug.LogError("waitPLay");
        callback?.Invoke();
    }


    public void Destroy()
    {
        isOpen = false;
        Time.timeScale = 1;

        Ads.AdsController.ShowBanner();

        Destroy(gameObject);

    }

    public void click()
    {
        // Pressing the image reveals the close button at once instead of waiting for the delay.
        showCloseBtn();
        Application.OpenURL(url);
    }

}
