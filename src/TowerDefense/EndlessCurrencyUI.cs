/*
 * Shows the endless-mode currency, pulses the number when it grows, and once a second floats a
 * "+amount" label for the gold gained in that second. Start takes the currency from
 * EndlessLevelManager, draws it once, then subscribes UpdateDisplay to currencyChanged and
 * PlayGetGoldPS to the event center; OnDestroy undoes both. Update runs a separate one-second
 * sampling window that reads the currency directly, apart from the change event.
 */
using Core.Economy;
using Core.Utilities;
using DG.Tweening;
using TowerDefense.Level;
using TMPro;
using UnityEngine;

namespace TowerDefense
{
    namespace UI
    {
        namespace HUD
        {
            public class EndlessCurrencyUI : MonoBehaviour
            {
                /// <summary>
                /// Label spawned for each per-second gain; it must carry a TextMeshProUGUI, which
                /// FloatAddCurrency fills with the gain.
                /// </summary>
                [SerializeField]private GameObject addCurrencyPrefab;
                
                public TextMeshProUGUI DisplayText;
                
                /// <summary>
                /// The currency to display
                /// </summary>
                protected Currency currency;

                /// <summary>
                /// Sparkle found by child path in Start; PlayGetGoldPS plays it.
                /// </summary>
                ParticleSystem goldGetPs;
                int addCurrencyPerSecond;
                /// <summary>
                /// Seconds elapsed in the current sampling window, set back to 0 after each full
                /// second.
                /// </summary>
                float duration;
                /// <summary>
                /// Currency at the start of the current window, captured when duration is back at
                /// zero.
                /// </summary>
                int lastCurrency;

                void Start()
                {
                    // If the child path is missing, Find returns null and this line throws.
                    goldGetPs = transform.Find("CurrencyImage/Effect_UI_JinBi_HuoDe/Particle System (6)").GetComponent<ParticleSystem>();
                    
                    if (EndlessLevelManager.instanceExists)
                    {
                        currency = EndlessLevelManager.instance.Currency;

                        UpdateDisplay();

                        currency.currencyChanged += UpdateDisplay;
                    }
                    else
                    {
                        Debug.LogError("[UI] No EndlessLevelManager to get currency from");
                    }

                    // Plays the gold sparkle whenever the PlayGetGoldPS event is raised.
                    TeldeVio.EventCenter.Ins.Add((int)TeldeVio.EventType.PlayGetGoldPS, PlayGetGoldPS);
                }



                protected virtual void OnDestroy()
                {
                    // Detaches from the currency and the event so they stop calling a destroyed display.
                    if(currency != null) currency.currencyChanged -= UpdateDisplay;
                    TeldeVio.EventCenter.Ins.Remove((int)TeldeVio.EventType.PlayGetGoldPS, PlayGetGoldPS);
                }

                /// <summary>
                /// Update the currency display
                /// </summary>
                protected void UpdateDisplay()
                {
                    int currentCurrency = currency.currentCurrency;
                    int lastCurrency = currency.lastCurrency;
                    
                    DisplayText.text = currentCurrency.ToString();

                    // The pulse runs only when the previous value is above zero and the new value
                    // is higher: 40 to 55 pulses, while 0 to 55 or 55 to 40 does not.
                    if(lastCurrency > 0)
                    {
                        int delta = currentCurrency - lastCurrency;
                        if (delta > 0)
                        {
                            // Grows the text to 1.15 scale over 0.15 s, then ToSmall shrinks it
                            // back to 1 over 0.1 s.
                            Tweener tweener = ToBig();
                            tweener.OnComplete(ToSmall);
                        }
                    }
                }

                // ------ 金币动态效果
                Tweener ToBig()
                {
                    return DOTween.To(
                        () => DisplayText.transform.localScale,
                        v => DisplayText.transform.localScale = v,
                        new Vector3(1.15f, 1.15f, 1.15f), 0.15f);
                }

                void ToSmall()
                {
                    DOTween.To(
                        () => DisplayText.transform.localScale,
                        v => DisplayText.transform.localScale = v,
                        new Vector3(1f, 1f, 1f), 0.1f);
                }
                

                // ------ 播放金币获得
                public void PlayGetGoldPS()
                {
                    goldGetPs.Play();
                }
                

                /// <summary>
                /// Add commas to string
                /// </summary>
                /// <param name="str"></param>
                /// <returns></returns>
                protected string AddNumberSemi(string str)
                {
                    // Walks back from three characters before the end in steps of three: "1234567"
                    // gets commas at index 4, then at index 1, giving "1,234,567". A string of
                    // three or fewer characters comes back unchanged.
                    for (int i = str.Length - 3; i > 0; i-=3)
                    {
                        str = str.Insert(i, ",");
                    }
                    return str;
                }

                void Update()
                {
                    FloatAddCurrency();
                }

                private void FloatAddCurrency()
                {
                    // A duration at about zero marks a new window, so the current amount becomes
                    // its baseline.
                    if (duration <= 0.0001f)
                    {
                        lastCurrency = currency.currentCurrency;
                    }

                    duration += Time.deltaTime;
                    if (duration >= 1)
                    {
                        // Gain over the last second: a baseline of 120 and a current 150 give
                        // "+30". Spending or no change shows nothing.
                        int delta = currency.currentCurrency - lastCurrency; 
                        if (delta > 0)
                        {
                            GameObject gold = Object.Instantiate(addCurrencyPrefab);
                            // Parented with worldPositionStays false, so the local position and
                            // scale set next are relative to the currency container.
                            gold.transform.SetParent(GameObject.Find("UICamera/BottomCanvas/Panel/Bottom/CurrencyContainer").transform, false);
                            gold.transform.localPosition = new Vector3(148, -30, 0);
                            gold.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
                            gold.GetComponent<TextMeshProUGUI>().text = $"+{delta}";
                        
                            // Raises the label from y -30 to -20 over 0.2 s. It is destroyed at
                            // 0.5 s, so it rests for 0.3 s first.
                            DOTween.To(() => gold.transform.localPosition.y,
                                v =>
                                {
                                    Vector3 pos = gold.transform.localPosition;
                                    pos.y = v;
                                    gold.transform.localPosition = pos;
                                }, -20, 0.2f);
                            Object.Destroy(gold, 0.5f);
                        }
                        // The next frame starts a new window; any time past one second is dropped.
                        duration = 0;
                    }
                }
            }
        }
    }
}
