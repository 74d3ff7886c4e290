/*
 * Arranges a ring of rune objects, spins it, then pulls the runes to the center and reports a
 * result. ResetAndPlay places the first split runes on a circle and clears the old tails. Update
 * then sees the empty tail list, creates one tail per active rune, and rotates SpinRoot every
 * frame. BeginDraw stores the result and tweens every rune to the center. When the first rune's
 * tween ends, the callback saved by ResetAndPlay receives that result, so ResetAndPlay must run
 * before BeginDraw for a callback to fire.
 */
using System.Collections.Generic;
using UnityEngine;


public class ItemJuhua : MonoBehaviour
{
    public const int Radius = 200;
    
    public const float AngleSpeed = -180f;

    public GameObject[] Runes;
    public GameObject SpinRoot;
    public GameObject TailPrefab;

    protected List<GameObject> Tails = new List<GameObject>();
    protected ItemButton.OnButtonIdxPressedDelegate drawFinish;

    // Data
    protected float CurrAngle;
    protected int upgradeResult;

    public void ResetAndPlay(int split, string icon , ItemButton.OnButtonIdxPressedDelegate onDrawFinish)
    {
        // Step angle in degrees between runes. For example, split 4 gives 90, so rune 2 is rotated
        // 180 degrees from (0, 200) to (0, -200).
        float radian = 360 / (float)split;
        CurrAngle = 0;

        drawFinish = onDrawFinish;

        foreach (var item in Tails)
        {
            GameObject.Destroy(item);
        }
        Tails.Clear();

        // 前n个才客串演出
        for (int i = 0; i < Runes.Length; i++)
        {
            Vector3 vec = new Vector3(0f, Radius);

            if (i < split)
            {
                var rotate = Matrix4x4.TRS(
                    Vector3.zero,
                    Quaternion.Euler(0, 0, radian * i),
                    Vector3.one);

                var result = rotate.MultiplyPoint(vec);

                Runes[i].gameObject.SetActive(true);
                Runes[i].transform.localPosition = result;

                // 禁止动画播放
                var tp = Runes[i].GetComponent<TweenPosition>();
                if (tp != null)
                {
                    tp.enabled = false;
                }

                // 修改部分icon
                var slicedSprite = Runes[i].GetComponentInChildren<UISlicedSprite>();
                if (slicedSprite != null)
                {
                    slicedSprite.spriteName = icon;
                }

            }
            else
            {
                Runes[i].SetActive(false);
            }
        }
    }

    public void  Update()
    {
        if (!SpinRoot)
        {
            SpinRoot = this.gameObject;
        }

        // Tails are rebuilt only when the list is empty, which ResetAndPlay ensures by clearing
        // it. If no rune is active, nothing is added and the check repeats each frame.
        if (Tails.Count == 0)
        {
            foreach (var item in Runes)
            {
                if (item.activeSelf)
                {
                    var tail = GameObject.Instantiate(TailPrefab) as GameObject;
                    tail.transform.parent = item.transform;
                    tail.transform.localPosition = Vector3.zero;
                    tail.transform.localEulerAngles = Vector3.zero;
                    tail.transform.localScale = Vector3.one;
                    Tails.Add(tail);
                }
            }
            
        }

        // AngleSpeed is negative, so the angle falls by 180 degrees per second of frame time.
        CurrAngle += Time.deltaTime * AngleSpeed;
        if (CurrAngle > 360f)
        {
            CurrAngle /= 360f;
        }
        SpinRoot.transform.localRotation = Quaternion.Euler(0, 0, CurrAngle);
    }

    public void BeginDraw( int result)
    {
        upgradeResult = result;
        for (int i = 0; i < Runes.Length; i++)
        {
            GameObject rune = Runes[i];
            var tween = UITweener.Begin<TweenPosition>(rune.gameObject, 0.3f);
            tween.style = UITweener.Style.Once;
            tween.from = rune.transform.localPosition;
            tween.to = Vector3.zero;
            tween.method = UITweener.Method.EaseIn;

            // 使用第一个就够了
            if (i == 0)
            {
                tween.onFinished = OnDrawFinish;
            }
        }
    }


    void OnDrawFinish(UITweener tween)
    {
        if (drawFinish != null)
        {
            drawFinish.Invoke(upgradeResult);
        }
    }
}
