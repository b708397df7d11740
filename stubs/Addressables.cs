// Stand-in for the addressable asset system (UnityEngine.AddressableAssets and
// UnityEngine.ResourceManagement): an address is a file under the project root, read as the
// asset type asked for. A missing file fails the load.
using System;
using System.Threading.Tasks;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public struct AsyncOperationHandle<T>
    {
        internal TaskCompletionSource<T> source;
        public Task<T> Task => source.Task;
        public T Result => source.Task.IsCompletedSuccessfully ? source.Task.Result : default;
        public bool IsDone => source.Task.IsCompleted;
        public float PercentComplete => IsDone ? 1f : 0f;
        public AsyncOperationStatus Status => source.Task.IsCompletedSuccessfully ? AsyncOperationStatus.Succeeded : IsDone ? AsyncOperationStatus.Failed : AsyncOperationStatus.None;
    }

    public enum AsyncOperationStatus { None, Succeeded, Failed }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
        public string Name;
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public static AsyncOperationHandle<T> LoadAssetAsync<T>(string address)
        {
            var handle = new AsyncOperationHandle<T> { source = new TaskCompletionSource<T>() };
            try { handle.source.SetResult((T)(object)Assets.Load(address, typeof(T))); }
            catch (Exception e) { handle.source.SetException(e); }
            return handle;
        }

        /// <summary>Completes once the host has built that scene's objects, at the next frame.</summary>
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(string name)
        {
            var handle = new AsyncOperationHandle<SceneInstance> { source = new TaskCompletionSource<SceneInstance>() };
            var source = handle.source;
            EngineLoop.LoadScene(name, () => source.SetResult(new SceneInstance { Name = name }));
            return handle;
        }
    }
}
