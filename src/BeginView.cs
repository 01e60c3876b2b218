/*
 * Start screen view. Awake sets the logo and the localized tap prompt, Update pulses the effect
 * group's alpha, and PlayButtonClip plays the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeginView : UISystem.UIView
{
    public Image _logo;
    public Text _tips;
    public CanvasGroup _effect;

    public AudioClip m_buttonClip = null;

    private int m_pingpang;

    private void Awake()
    {
        Sprite _logoSprite = GameTools.GetLogoSprite();

        // The logo is sized to the texture's full pixel width and height.
        _logo.rectTransform.sizeDelta = new Vector2(_logoSprite.texture.width, _logoSprite.texture.height);
        _logo.overrideSprite = _logoSprite;

        _tips.text = GameTools.GetTermTranslation("ClickStart");
        _effect.alpha = 1.0f;
        m_pingpang = -1;
    }

    private void Update()
    {
        if (_effect.alpha <= 0)
            m_pingpang = 1;
        if (_effect.alpha >= 1)
            m_pingpang = -1;

        // The direction flips at 0 and at 1, so alpha fades down and back up at one unit per
        // second, a two-second cycle.
        _effect.alpha += Time.deltaTime * m_pingpang;
    }

    public void PlayButtonClip()
    {
        SoundManager.Instance.Play(m_buttonClip, 1.0f);
    }
}
