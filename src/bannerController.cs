/*
 * Shows a clickable image banner through immediate-mode GUI. ini stores a texture and link, fits
 * the texture into this object's RectTransform area using the parent CanvasScaler, and turns the
 * banner on. OnGUI then draws the texture on each GUI pass with an invisible button over it. A
 * press opens the link and fires onClick, and show and isShow set and read the flag that gates
 * drawing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class bannerController : MonoBehaviour
{
    private Texture2D texture;
    private string url;

    public Action onClick;
    private bool showBanner;

    [SerializeField]
    Vector2 pos;
    [SerializeField]
    Rect rect;

    [SerializeField]
    float xScale;

    [SerializeField]
    float yScale;



    void Start()
    {
    }

    public bool isShow()
    {
        return showBanner;
    }

    public void show(bool val)
    {
        showBanner = val;
    }

    public void destroy()
    {
        Destroy(gameObject);
    }

    public void ini(Texture2D texture, string url)
    {
        this.url = url;
        this.texture = texture;


        // Without both a texture and a link, the fields are still stored but no layout is computed
        // and visibility is left unchanged.
        if (texture != null && !string.IsNullOrEmpty(url))
        {
            RectTransform rectTransform = gameObject.transform.GetComponent<RectTransform>();

            var scaler = gameObject.GetComponentInParent<CanvasScaler>();
            xScale = Screen.width / scaler.referenceResolution.x;
            yScale = Screen.height / scaler.referenceResolution.y;



            // This is the inverse of yScale, so both allowed sizes scale by the vertical ratio:
            // with a 1080-high reference on a 2160-high screen, a 300x100 area allows 600x200
            // pixels.
            var realCanvasSellScale = scaler.referenceResolution.y / Screen.height;

            var allowedSellBannerWidth = rectTransform.rect.width / realCanvasSellScale; 
            var allowedSellBannerHeight = rectTransform.rect.height * yScale;

            // Taking the smaller ratio keeps the texture's aspect: a 600x100 texture in 600x200
            // gives min(1, 2) = 1.
            var scaleTexture = Math.Min(allowedSellBannerWidth / texture.width, allowedSellBannerHeight / texture.height);


            pos = new Vector2((Screen.width /yScale * rectTransform.anchorMin.x + rectTransform.anchoredPosition.x + rectTransform.rect.width / 2) * yScale- texture.width * scaleTexture / 2, ((scaler.referenceResolution.y * rectTransform.anchorMin.y + rectTransform.anchoredPosition.y) * yScale));
            // GUI coordinates start at the top-left, so the bottom-based y is flipped against the
            // screen height.
            rect = new Rect(pos.x, Screen.height - pos.y, texture.width * scaleTexture , texture.height * scaleTexture);
            
            show(true);

        }
    }

    public void click()
    {
        Application.OpenURL(url);

        onClick?.Invoke();
    }

    void OnGUI()
    {
        if (texture != null)
        {
            if (showBanner)
            {
                GUI.DrawTexture(rect, texture);
                // An empty style makes the button invisible, so the drawn texture itself acts as
                // the click area.
                if (GUI.Button(rect, string.Empty, string.Empty))
                {
                    click();
                }
            }
        }
    }
}
