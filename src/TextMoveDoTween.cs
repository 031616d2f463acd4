/*
 * Animates floating combat feedback, which is a damage label and four status-word images. Each
 * public method moves its target to the given x,y with z at 0. It then builds a DOTween sequence
 * that slides the target, fades it from 0.8 to full alpha, fades it out after a delay and finally
 * destroys this component's GameObject. WordMove and TextMove build a randomized rise, fade and
 * scale sequence for any Graphic, and they differ only in the last step: WordMove destroys the
 * object, while TextMove passes it to Poolable.TryPool.
 */
using DG.Tweening;
using Core.Utilities;

using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextMoveDoTween : MonoBehaviour {

    public TextMeshProUGUI bloodText;
    public Image SlowDownWord;
    public Image CritWord;
    public Image FrostWord;
    public Image RestrainWord;
    /// <summary>
    /// This multiplies the final scale in WordMove and TextMove: 1.8 × 1.5 = 2.7 normally and 2.2 ×
    /// 1.5 = 3.3 on crit.
    /// </summary>
    private float scaleOffect = 1.5f;
    public void moveBloodText(float x, float y, string text, bool crit = false) {
        bloodText.text = text;
        Vector3 pos = bloodText.transform.position;
        pos.x = x;
        pos.y = y;
        // Setting z to 0 puts every word on the same plane, whatever depth the target had before.
        pos.z = 0;
        bloodText.transform.position = pos;
        // Join on the empty sequence places the move at its start, and each Append queues after
        // the previous one. The fade-out also carries a SetDelay of 0.5 s.
        DG.Tweening.Sequence s = DOTween.Sequence();
        //开始透明度
        bloodText.color = new Color(1, 1, 1, 0.8f);
        s.Join(DOTween
            .To(() => {
                return bloodText.transform.position;
            }, (v) => {
                // The end point is computed once when the tween is built, from the position set
                // above: 20 right and 80 up over 0.2 s.
                bloodText.transform.position = v;
            }, new Vector3(bloodText.transform.position.x + 20, bloodText.transform.position.y + 80, bloodText.transform.position.z), 0.2f))
        .Append( DOTween
            .To(() => {
                return bloodText.color;
            }, (v) => {
                bloodText.color = v;
            }, new Color(1, 1, 1, 1), 0.2f)
            .SetEase(Ease.OutQuart))
            .Append(  DOTween
            .To(() => {
                return bloodText.color;
            }, (v) => {
                bloodText.color = v;
            }, new Color(1, 1, 1, 0), 0.3f)
            .SetDelay(0.5f))
        .AppendCallback(() => {
            // This destroys the whole GameObject, so the object cannot be used again after this
            // animation.
            DestroyWord();
        });
      
       
    }
    public void FloatSlowDownWord(float x, float y) {
        Vector3 pos = SlowDownWord.transform.position;
        pos.x = x;
        pos.y = y;
        pos.z = 0;
        SlowDownWord.transform.position = pos;
        DG.Tweening.Sequence s = DOTween.Sequence();
        //开始透明度
        SlowDownWord.color = new Color(1, 1, 1, 0.8f);
        s.Join(DOTween
            .To(() => {
                return SlowDownWord.transform.position;
            }, (v) => {
                SlowDownWord.transform.position = v;
            }, new Vector3(SlowDownWord.transform.position.x + 50+ UnityEngine.Random.Range(-15,15), SlowDownWord.transform.position.y + 50 + UnityEngine.Random.Range(-15, 15), SlowDownWord.transform.position.z), 0.2f))
        .Append(DOTween
            .To(() => {
                return SlowDownWord.color;
            }, (v) => {
                SlowDownWord.color = v;
            }, new Color(1, 1, 1, 1), 0.2f)
            .SetEase(Ease.OutQuart))
            .Append(DOTween
            .To(() => {
                return SlowDownWord.color;
            }, (v) => {
                SlowDownWord.color = v;
            }, new Color(1, 1, 1, 0), 0.3f)
            .SetDelay(0.5f))
        .AppendCallback(() => {
            DestroyWord();
        });


    }
    public void FloatCritWord(float x, float y) {
        Vector3 pos = CritWord.transform.position;
        pos.x = x;
        pos.y = y;
        pos.z = 0;
        CritWord.transform.position = pos;
        DG.Tweening.Sequence s = DOTween.Sequence();
        //开始透明度
        CritWord.color = new Color(1, 1, 1, 0.8f);
        s.Join(DOTween
            .To(() => {
                return CritWord.transform.position;
            }, (v) => {
                CritWord.transform.position = v;
            }, new Vector3(CritWord.transform.position.x + 70, CritWord.transform.position.y + 20, CritWord.transform.position.z), 0.2f))
        .Append(DOTween
            .To(() => {
                return CritWord.color;
            }, (v) => {
                CritWord.color = v;
            }, new Color(1, 1, 1, 1), 0.2f)
            .SetEase(Ease.OutQuart))
            .Append(DOTween
            .To(() => {
                return CritWord.color;
            }, (v) => {
                CritWord.color = v;
            }, new Color(1, 1, 1, 0), 0.3f)
            .SetDelay(0.5f))
        .AppendCallback(() => {
            DestroyWord();
        });


    }
    public void FloatFrostWord(float x, float y) {
        Vector3 pos = FrostWord.transform.position;
        pos.x = x;
        pos.y = y;
        pos.z = 0;
        FrostWord.transform.position = pos;
        DG.Tweening.Sequence s = DOTween.Sequence();
        //开始透明度
        FrostWord.color = new Color(1, 1, 1, 0.8f);
        s.Join(DOTween
            .To(() => {
                return FrostWord.transform.position;
            }, (v) => {
                FrostWord.transform.position = v;
            }, new Vector3(FrostWord.transform.position.x -50, FrostWord.transform.position.y +50, FrostWord.transform.position.z), 0.2f))
        .Append(DOTween
            .To(() => {
                return FrostWord.color;
            }, (v) => {
                FrostWord.color = v;
            }, new Color(1, 1, 1, 1), 0.2f)
            .SetEase(Ease.OutQuart))
            .Append(DOTween
            .To(() => {
                return FrostWord.color;
            }, (v) => {
                FrostWord.color = v;
            }, new Color(1, 1, 1, 0), 0.3f)
            .SetDelay(1f))
        .AppendCallback(() => {
            DestroyWord();
        });


    }
    public void FloatRestrainWord(float x, float y) {
        Vector3 pos = RestrainWord.transform.position;
        pos.x = x;
        pos.y = y;
        pos.z = 0;
        RestrainWord.transform.position = pos;
        DG.Tweening.Sequence s = DOTween.Sequence();
        //开始透明度
        RestrainWord.color = new Color(1, 1, 1, 0.8f);
        s.Join(DOTween
            .To(() => {
                return RestrainWord.transform.position;
            }, (v) => {
                RestrainWord.transform.position = v;
            }, new Vector3(RestrainWord.transform.position.x - 50+ UnityEngine.Random.Range(-15, 15), RestrainWord.transform.position.y + 50 + UnityEngine.Random.Range(-15, 15), RestrainWord.transform.position.z), 0.2f))
        .Append(DOTween
            .To(() => {
                return RestrainWord.color;
            }, (v) => {
                RestrainWord.color = v;
            }, new Color(1, 1, 1, 1), 0.2f)
            .SetEase(Ease.OutQuart))
            .Append(DOTween
            .To(() => {
                return RestrainWord.color;
            }, (v) => {
                RestrainWord.color = v;
            }, new Color(1, 1, 1, 0), 0.3f)
            .SetDelay(0.5f))
        .AppendCallback(() => {
            DestroyWord();
        });


    }
    void WordMove(Graphic graphic,bool crit=false) {
        RectTransform rect = graphic.rectTransform;
        Color endcolor = graphic.color;
        // The graphic is made fully transparent while keeping its RGB in endcolor, so the later
        // DOColor tweens change only alpha.
        graphic.color = new Color(endcolor.r, endcolor.g, endcolor.b, 0);
        Sequence s = DOTween.Sequence();
        System.Random ra = new System.Random();
        float t = 0.3f;
        if (crit)
        {
            t = 0.2f;
        }
        float scale = 1.8f * scaleOffect;
        if (crit)
        {
            scale = 2.2f * scaleOffect;
        }

        // Distances scale with screen height relative to 2400 px. For example, at 1200 px offect
        // is 0.5, so a normal rise is Next(50, 90), which gives 50..89 px.
        float offect = Screen.height / 2400f;
        int y = ra.Next((int)(100 * offect), (int)(180 * offect));
        if (crit)
        {
            y = ra.Next((int)(150 * offect), (int)(210 * offect));
        }
        int x = 0;
        if (crit)
        {
            // System.Random.Next excludes its upper bound, so crit drift is −29..+29 wait… crit
            // drift is −30..29 px and normal drift is always rightward at 35..54 px.
            x = ra.Next(-30, 30);
        }
        else
        {
            x = ra.Next(35, 55);

        }



        // All targets are taken from the current position. tweener2 goes a further 60 × offect
        // past tweener1, so phase two keeps rising from where phase one ended.
        Tweener tweener1 = rect.DOMoveY(rect.position.y + y, t);
        Tweener tweener3 = rect.DOMoveX(rect.position.x + x, t);
        Tweener tweener2 = rect.DOMoveY(rect.position.y + y + (int)(60 * offect), t);

        Tweener tweener4 = graphic.DOColor(new Color(endcolor.r, endcolor.g, endcolor.b, 1), t); ;
        Tweener tweener5 = graphic.DOColor(new Color(endcolor.r, endcolor.g, endcolor.b, 0), t); ;
        Tweener tweenerScale = rect.DOScale(scale, 0.25f); ;


        // Phase one runs the rise, the sideways drift and the fade-in together over t. A random
        // pause follows. Phase two runs the extra rise, the fade-out and the scale-up together,
        // and then the callback fires.
        s.Append(tweener1);
        s.Join(tweener3);
        s.Join(tweener4);
        // NextDouble is in [0,1), so the pause lasts from 0.3 s to just under 0.6 s.
        s.AppendInterval(0.3f + ((float)(ra.NextDouble()) * 0.3f)); ;
        s.Append(tweener2);
        s.Join(tweener5);
        s.Join(tweenerScale);
        s.AppendCallback(DestroyWord);
    }
    protected void DestroyWord() {

        // Unity destroys the object at the end of the current frame, not immediately.
        UnityEngine.Object.Destroy((gameObject));
    }
    protected void Remove()
    {
        // TextMove's sequence ends here instead of in DestroyWord.
        Poolable.TryPool(gameObject);
    }
    /// <summary>
    /// This builds the same randomized two-phase sequence as WordMove, and only the final callback
    /// differs: Remove replaces DestroyWord.
    /// </summary>
    void TextMove(Graphic graphic,bool crit=false) {
        RectTransform rect = graphic.rectTransform;
        Color endcolor = graphic.color;
        graphic.color = new Color(endcolor.r, endcolor.g, endcolor.b, 0);
        Sequence s = DOTween.Sequence();
        System.Random ra = new System.Random();
        float t = 0.3f;
        if (crit)
        {
            t = 0.2f;
        }
        float scale = 1.8f * scaleOffect;
        if (crit)
        {
            scale = 2.2f * scaleOffect;
        }

        // This is the same screen-height factor as in WordMove, so both helpers move the same
        // distances on a given display.
        float offect = Screen.height / 2400f;
        int y = ra.Next((int)(100 * offect), (int)(180 * offect));
        if (crit)
        {
            y = ra.Next((int)(150 * offect), (int)(210 * offect));
        }
        int x = 0;
        if (crit)
        {
            x = ra.Next(-30, 30);
        }
        else { 
            x = ra.Next(35, 55);
        
        }

        
    
        Tweener tweener1 = rect.DOMoveY(rect.position.y +y, t);
        Tweener tweener3 = rect.DOMoveX(rect.position.x +x, t);
        Tweener tweener2 = rect.DOMoveY(rect.position.y + y  + (int)(60 * offect), t);

        Tweener tweener4 = graphic.DOColor(new Color(endcolor.r, endcolor.g, endcolor.b, 1), t); ;
        Tweener tweener5 = graphic.DOColor(new Color(endcolor.r, endcolor.g, endcolor.b, 0), t); ;
        Tweener tweenerScale = rect.DOScale(scale, 0.25f); ;


        s.Append(tweener1);
        s.Join(tweener3);
        s.Join(tweener4);
        // The pause is drawn from the same 0.3–0.6 s range as in WordMove.
        s.AppendInterval(0.3f+((float)(ra.NextDouble())*0.3f)); ;
        s.Append(tweener2);
        s.Join(tweener5);
        s.Join(tweenerScale);
        // Remove hands the object to Poolable.TryPool instead of destroying it.
        s.AppendCallback(Remove);
    }
}
