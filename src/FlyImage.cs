/*
 * Flies a UI image from a start point to an end point, either along a quadratic Bezier curve
 * stepped through precomputed points or with a single eased tween. Init must be called before the
 * flight ends, because Close uses its flag and amount to credit currency and broadcast a gold
 * event when the object deactivates.
 */
using Core.Utilities;
using DG.Tweening;
using TeldeVio;
using System.Collections.Generic;
using TowerDefense.Level;
using UnityEngine;
using UnityEngine.UI;

public class FlyImage : MonoBehaviour
{
    private List<Vector3> point = new List<Vector3>();
    private Vector3 endP;
    private Vector3 p1;
    private Vector3 startP;
    private int index;
    private RectTransform ts;
    private Image tmpImage;
    private bool isBroadCast = false;
    private int tmpCurrency = 0;
    private bool isLeft;


    private void Awake()
    {
        tmpImage = transform.GetComponent<Image>();
        ts = transform.GetComponent<RectTransform>();
    }


    public void Init(bool isBC, int currency)
    {
        isBroadCast = isBC;
        tmpCurrency = currency;
    }

    public void SetDestination(Sprite sp, Vector3 startP, Vector3 endP, bool useBezier)
    {
        if (sp != null)
        {
            tmpImage.sprite = sp;
        }
        transform.position = startP;
        ts.localPosition += RandomPos();
        if (useBezier)
        {
            index = 0;
            // The control point bends the curve to one side. Its direction comes from isLeft,
            // which RandomPos sets just before this call.
            p1 = transform.position + GetOffect();
            point = new List<Vector3>();
            // This builds 100 samples at t = 0.01 through 1.00, so point[99] is endP.
            for (int i = 1; i < 101; i = i + 1)
            {

                Vector3 point2 = BezierMath2(transform.position, p1, endP, i * 0.01f);
                point.Add(point2);
            }
            Bezier_Move();
        }
        else
        {

            transform.DOMove(endP, 2f).SetEase(Ease.OutQuad).OnComplete(Close);

        }

    }

    Vector3 RandomPos()
    {
        Vector3 v = Vector3.zero;
        // Integer Random.Range excludes the max, so the jitter is y in 30..49 and x in -20..19.
        v.y += UnityEngine.Random.Range(30, 50);
        int leftRight = UnityEngine.Random.Range(-20, 20);
        isLeft = leftRight > 0;
        v.x += leftRight;
        return v;
    }

    Vector3 GetOffect()
    {
        Vector3 v = Vector3.zero;
        if (isLeft)
        {
            v.x -= UnityEngine.Random.Range(80, 150);
            v.y += UnityEngine.Random.Range(500, 600);
        }
        else
        {
            v.x += UnityEngine.Random.Range(500, 600);
            v.y += UnityEngine.Random.Range(80, 150);
        }
        return v;
    }

    /// <summary>
    /// With 100 points, this visits indices 0, 3, … 96. Each is a 0.01 s tween that chains the next
    /// call. At index 99, 99 + 3 &gt;= 100, so it closes.
    /// </summary>
    void Bezier_Move()
    {
        if (index + 3 >= point.Count)
        {
            Close();
            return;
        }
        transform.DOMove(point[index], 0.01f).OnComplete(Bezier_Move);
        index += 3;
    }

    void Close()
    {
        gameObject.SetActive(false);
        if (isBroadCast)
        {
            EndlessLevelManager.instance.Currency.AddCurrency(tmpCurrency);
            EventCenter.Ins.BroadCast((int)EventType.PlayGetGoldPS);
        }
    }

    Vector3 BezierMath2(Vector3 startP, Vector3 p1, Vector3 endP, float t)
    {
        return (1 - t) * (1 - t) * startP + 2 * (1 - t) * t * p1 + t * t * endP;
    }

    public static Vector3 Bezier_3(Vector3 startP, Vector3 p1, Vector3 p2, Vector3 endP, float t)
    {
        // This is a cubic Bezier built from nested linear interpolations (de Casteljau).
        return (1 - t) * ((1 - t) * ((1 - t) * startP + t * p1) + t * ((1 - t) * p1 + t * p2)) + t * ((1 - t) * ((1 - t) * p1 + t * p2) + t * ((1 - t) * p2 + t * endP));
    }



   
}
