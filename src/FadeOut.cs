/*
 * Fades the attached Image's alpha in after a left click, growing it each frame until it passes 1.
 */
using UnityEngine;
using UnityEngine.UI;


public class FadeOut : MonoBehaviour
{
    private Image fadeImage;
    private float red = 0f;
    private float green = 0f;
    private float blue = 0f;

    private float alpha = 0f; 
    private float alphaSlot;
    private bool isFadeStart;

    public float fadeOut;

    void Start()
    {
        fadeImage = GetComponent<Image>();
        fadeImage.color = new Color(red, green, blue, alpha);    // 引数で指定したColorに画像の表示カラーを変更
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // This restarts the fade on every click. Alpha begins at 0.005 × fadeOut and the step
            // is 0, so the first frame keeps that value.
            alpha = 0.005f * fadeOut;
            alphaSlot = 0f;
            isFadeStart = true;
        }

        // Because alphaSlot copies alpha, alpha doubles every frame. With fadeOut 1 it runs 0.005,
        // 0.01, 0.02 and so on, passing 1 after eight doublings (1.28), and then the updates stop.
        if (alpha <= 1f && isFadeStart == true)
        {
            alpha += alphaSlot;
            fadeImage.color = new Color(red, green, blue, alpha);    // 引数で指定したColorに画像の表示カラーを変更
            alphaSlot = alpha;
        }
    }

   
}
