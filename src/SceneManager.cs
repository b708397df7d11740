/*
 * Loads one scene at a time through Addressables. A TaskManager coroutine polls the load handle
 * and reports progress to the caller's callback. When loading reaches 100%, the caller learns
 * whether the scene loaded.
 */
using System.Collections;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;

public class SceneManager : SingletonMono<SceneManager>
{
    private AsyncOperationHandle<SceneInstance> loading;
    private System.Action<float> _ProgressEvent;
    private System.Action<bool> _ResultEvent;
    private bool isLoading;

    public void GoToScene(SceneName sceneName, System.Action<float> progressEvent = null, System.Action<bool> resultEvent = null)
    {
        // A request during a load is refused at once with false, and the running load's callbacks
        // stay as they are.
        if (isLoading)
        {
            resultEvent?.Invoke(false);
            return;
        }
        this._ProgressEvent = progressEvent;
        this._ResultEvent = resultEvent;

        isLoading = true;

        // The address is the enum member's name, so SceneName.Main loads "Main".
        loading = UnityEngine.AddressableAssets.Addressables.LoadSceneAsync(sceneName.ToString());

        TaskManager.CreateTask(YieldStartLoad());
    }
    private IEnumerator YieldStartLoad()
    {

        // Polls once per end of frame and reports progress after each wait. An exact 1 is then
        // reported even if the last poll already gave it.
        while (loading.PercentComplete < 1)
        {
            yield return GameConfig.WaitForEndOfFrame;

            _ProgressEvent?.Invoke(loading.PercentComplete);
        }
        _ProgressEvent?.Invoke(1f);

        OnComplete();
    }
    private void OnComplete()
    {
        // The flag and callbacks are cleared before the result callback, so it can start another
        // scene load. The result is whether the scene loaded.
        isLoading = false;
        System.Action<bool> resultEvent = _ResultEvent;
        _ProgressEvent = null;
        _ResultEvent = null;
        resultEvent?.Invoke(loading.Status == AsyncOperationStatus.Succeeded);
    }

}
