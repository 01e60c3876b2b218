/*
 * Drives a prize-wheel panel. SetInfo fills the label and value texts from TurntableData entries.
 * OnTweenFinish turns the result marker to the landed angle and starts PlayEffect, and OnReset
 * returns everything to empty. PlayEffect sets isPlayFrame so Update fills the selection frame,
 * waits the given delay, then fills the finish image and calls the stored callback. The callback
 * is held in a field, so a second OnTweenFinish before the delay ends replaces it, and both waits
 * then call the newer callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class TurntableCtrl : MonoBehaviour 
{
    [SerializeField]
    private Text[] m_propText = null;
    [SerializeField]
    private Text[] m_valueText = null;

    [SerializeField]
    private GameObject m_onFinishObj = null;

    [SerializeField]
    private Image m_onFinishImage = null;

    [SerializeField]
    private Image m_selectFrame = null;

    [SerializeField]
    private GameObject m_selectEffect = null;

    private bool isPlayEffect;
    private bool isPlayFrame;
    private System.Action EffectCallback;

    public void SetInfo(List<TurntableData> _TurntableDataList)
    {
        // Entries beyond either text array are skipped, and texts beyond the list keep their
        // previous value.
        for(int i = 0; i < _TurntableDataList.Count; i ++)
        {
            if (i < m_propText.Length)
            {
                m_propText[i].text = GetShowPropText(_TurntableDataList[i]);
            }
            if(i < m_valueText.Length)
            {
                m_valueText[i].text = GetShowValueText(_TurntableDataList[i]);
            }
        }
    }

    private string GetShowValueText(TurntableData _data)
    {
        string _result = string.Empty;

        switch(_data.Prop)
        {
            case "multiplier":
                // A value of 3 gives "3x" for a multiplier and "+3s" for time. Any other Prop
                // leaves both texts empty.
                _result = string.Format("{0}x", _data.Value);
                break;
            case "time":
                _result = string.Format("+{0}s", _data.Value);
                break;
        }
        return _result;
    }

    private string GetShowPropText(TurntableData _data)
    {
        string _result = string.Empty;

        switch (_data.Prop)
        {
            case "multiplier":
                _result = GameTools.GetTermTranslation("ScoreMultiplier");
                break;
            case "time":
                _result = GameTools.GetTermTranslation("TimeBonus");
                break;
            }
        return _result;
    }

    public Vector3 GetStartAnimationPosVec(int _index)
    {
        // Returns the world position of that value text, so _index must fall within m_valueText.
        return m_valueText[_index].transform.position;
    }
    
    public void OnTweenFinish(float _vecZ, System.Action _callback = null, float _delayTime = 0f)
    {
        // _vecZ is the z angle in degrees.
        m_onFinishObj.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, _vecZ));
        EffectCallback = _callback;

        StartCoroutine(PlayEffect(_delayTime));
    }

    private IEnumerator PlayEffect(float _delayTime)
    {
        // The frame starts filling before the delay, so the fill runs alongside the wait.
        isPlayFrame = true;
        yield return new WaitForSeconds(_delayTime);
        m_onFinishImage.fillAmount = 1;
        if (EffectCallback != null)
            EffectCallback();
    }

    public void ShowSelectEffect()
    {
        if(m_selectEffect != null)
            m_selectEffect.SetActive(true);
    }

    /// <summary>
    /// Clears rotation, fills, a pending finish, callback and effect so the wheel can spin again.
    /// </summary>
    public void OnReset()
    {
        m_onFinishObj.transform.localRotation = Quaternion.identity;
        m_onFinishImage.fillAmount = 0;

        if(m_selectFrame != null)
            m_selectFrame.fillAmount = 0;

        isPlayEffect = false;
        isPlayFrame = false;
        StopAllCoroutines();
        EffectCallback = null;

        if(m_selectEffect != null)
            m_selectEffect.SetActive(false);
    }

    void Update()
    {
        if (isPlayEffect)
        {
            m_onFinishImage.fillAmount += Time.deltaTime;
            if (m_onFinishImage.fillAmount >= 1)
            {
                isPlayEffect = false;
                m_onFinishImage.fillAmount = 1;
                EffectCallback();
            }
        }
        if(isPlayFrame && m_selectFrame != null)
        {
            // The frame fill grows by 1.2 per second, filling from 0 in about 0.83 seconds, and is
            // then pinned at 1.
            m_selectFrame.fillAmount += Time.deltaTime * 1.2f;
            if(m_selectFrame.fillAmount >= 1)
            {
                isPlayFrame = false;
                m_selectFrame.fillAmount = 1;
            }            
        }
    }
}
