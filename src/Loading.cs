/*
 * Runs the start scene. It registers the scene-change event, then loads "Endless2D"
 * asynchronously. A progress slider climbs one percent per frame toward the real load progress,
 * and the scene activates only once the bar reaches 100.
 */
using DG.Tweening;
using TeldeVio;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    Slider progressSlider;
    GameObject bg;

    bool isLogining;

    // Use this for initialization
    void Start()
    {
        AudioSourceManager.Ins.Play(AudioEnum.BGM1);
         // Clearing all listeners must come before the Add calls below, or it would remove the
         // handlers registered here.
         EventCenter.Ins.RemoveAllListener();
        
      
      
        
        TALTERIO_SDKManager.Ins.AddListener();
        EventCenter.Ins.Add((int)EventType.ChangeScene, ChangeScene);
         progressSlider = transform.Find("BGPanel/Progress").GetComponent<Slider>();
        progressSlider.value = 0;
        progressSlider.gameObject.SetActive(false);
    }

    void ChangeScene()
    {
        
        StartLoadingScene();
    }

    public void StartLoadingScene()
    {
        // The first call skips the SDK restart hook. Later calls invoke it.
        if (GameConfig.isFirstStart) {
            GameConfig.isFirstStart = false;
        }
        else {
            TALTERIO_SDKManager.Ins.OnClickRestartBtn();
        }
        progressSlider.gameObject.SetActive(true);
        AudioSourceManager.Ins.Play(AudioEnum.UI);
        StartCoroutine(LoadEndlessScene());
    }

    IEnumerator LoadEndlessScene()
    {
        progressSlider.value = 0;
        System.GC.Collect();
        // Any running tweens are killed before their targets are unloaded with this scene.
        DOTween.Clear();
        Debug.Log("开始清理GC,清理DOTween");
        yield return new WaitForSeconds(0.2f);

        int displayProgress = 0;
        int toProgress = 0;
        AsyncOperation op = SceneManager.LoadSceneAsync("Endless2D");

        // With activation held back, op.progress stops at 0.9, which ends the loop below.
        op.allowSceneActivation = false;

        while (op.progress < 0.9f)
        {
            // For example, progress 0.45 gives 45, and the bar then climbs from its current value
            // to 45, one step per frame.
            toProgress = (int)(op.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                progressSlider.value = displayProgress * 0.01f;
                yield return new WaitForEndOfFrame();
            }
            // The load only advances between frames, so the loop waits a frame before reading it again.
            yield return null;
        }

        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            progressSlider.value = displayProgress * 0.01f;
            yield return new WaitForEndOfFrame();
        }

        op.allowSceneActivation = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
