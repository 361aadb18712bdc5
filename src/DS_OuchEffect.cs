/*
 * Flashes a UI image on a hit. StartEffect restarts the cycle; Update then blends the image color
 * toward effectColor until that alpha is reached, and afterwards back toward nonEffectColor,
 * stopping when its alpha is reached. Calling StartEffect mid-cycle restarts the rise from the
 * current color.
 */
using UnityEngine;
using UnityEngine.UI;

public class DS_OuchEffect : MonoBehaviour
{

    public float lerpTime;
    public bool inEffect;

    public Image effectImage;
    public Color effectColor;
    public Color tempColor;
    public Color nonEffectColor;

    public float effectUpSpeedMultiplier = 1f;
    public float effectDownSpeedMultiplier = 1f;

    public bool isRising = true;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (inEffect)
        {
            if (isRising)
            {
                // lerpTime grows each frame and Color.Lerp clamps it to 1, so with multiplier 2
                // the blend lands exactly on the target after 0.5 s, which lets the alpha test
                // below pass.
                lerpTime += Time.deltaTime * effectUpSpeedMultiplier;

                effectImage.color = Color.Lerp(effectImage.color, effectColor, lerpTime);
                if (effectImage.color.a >= effectColor.a)
                {
                    isRising = false;
                    lerpTime = 0f;
                }
            }
            else
            {
                lerpTime += Time.deltaTime * effectDownSpeedMultiplier;

                effectImage.color = Color.Lerp(effectImage.color, nonEffectColor, lerpTime);
                if (effectImage.color.a <= nonEffectColor.a)
                {
                    inEffect = false;
                }
            }
        }
    }

    public void StartEffect()
    {
        lerpTime = 0f;
        isRising = true;
        inEffect = true;
    }
}
