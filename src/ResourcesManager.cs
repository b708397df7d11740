/*
 * Loads assets asynchronously through Addressables and caches each result by its full address,
 * built as Assets/ResourcesTemp/ + folder + name + extension. dicResources holds finished loads
 * and dicLoadHandle the loads still running, so a second request for the same address waits for
 * the first instead of starting another. Component types are loaded as their GameObject and then
 * resolved with GetComponent.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Networking;

public static class ResourcesManager
{
    static Dictionary<string, UnityEngine.Object> dicResources = new Dictionary<string, UnityEngine.Object>();
    private static Dictionary<string, System.Threading.Tasks.Task> dicLoadHandle = new Dictionary<string, System.Threading.Tasks.Task>();

    public static async Task<Sprite> GetSprite(string name, string path, string fileExt)
    {
        path = GameConfig.TexturePath + path;
        return await Load<Sprite>(name, path, fileExt);
    }

    public static async Task<Sprite> GetSprite(string spriteName, string atlasName)
    {
        var atlas = await GetSpriteAtlas(atlasName);
        return atlas.GetSprite(spriteName);
    }

    public static async Task<T> GetView<T>() where T : UIViewBase
    {
        var path = GameConfig.UIViewPath;
        // The address comes from the type's full name, so a view class MainView resolves to
        // Assets/ResourcesTemp/Prefab/UI/View/MainView.prefab; a class inside a namespace carries
        // the namespace into its file name too.
        return await Load<T>(typeof(T).ToString(), path, GameConfig.fileExtPrefabe);
    }

    public static async Task<T> GetItem<T>() where T : UIItemBase
    {
        var path = GameConfig.UIItemPath;
        return await Load<T>(typeof(T).ToString(), path, GameConfig.fileExtPrefabe);
    }

    public static async Task<AudioClip> GetAudioClip(string name)
    {
        return await Load<AudioClip>(name, GameConfig.SoundPath, GameConfig.fileExtSound);
    }

    public static async Task<UnityEngine.U2D.SpriteAtlas> GetSpriteAtlas(string name)
    {
        return await Load<UnityEngine.U2D.SpriteAtlas>(name, GameConfig.PathAtlas, GameConfig.fileExtAtlas);
    }

    public static async Task<T> Load<T>(string name, string path, string fileExt) where T : UnityEngine.Object
    {
        return await OnLoad<T>("Assets/ResourcesTemp/" + path + name + fileExt);
    }

    public static async Task<T> Load<T>(string fullPath) where T : UnityEngine.Object
    {
        return await OnLoad<T>(fullPath);
    }

    static async Task<T> OnLoad<T>(string fullPath) where T : UnityEngine.Object
    {
        T res;
        if (dicResources.ContainsKey(fullPath))
        {
            // A cached entry is returned with as T, so asking for one address under a different
            // type than the first load gives null.
            return dicResources[fullPath] as T;
        }

        res = default(T);
        if (dicLoadHandle.ContainsKey(fullPath))
        {
            //异步加载中
            await dicLoadHandle[fullPath];
            // The waiter resumes once the task completes, but the first caller writes dicResources
            // only after its own await returns; the delay lets that write happen before the read
            // below.
            await System.Threading.Tasks.Task.Delay(50);
        }
        else
        {
            // For component types the prefab is loaded as a GameObject and the component taken
            // from it; a prefab lacking that component caches null.
            if (typeof(T).IsSubclassOf(typeof(Component)))
            {
                var loadHandle = Addressables.LoadAssetAsync<GameObject>(fullPath);
                dicLoadHandle[fullPath] = loadHandle.Task;
                await loadHandle.Task;
                dicLoadHandle.Remove(fullPath);
                res = loadHandle.Result.GetComponent<T>();
            }
            else
            {
                var loadHandle = Addressables.LoadAssetAsync<T>(fullPath);
                dicLoadHandle[fullPath] = loadHandle.Task;
                await loadHandle.Task;
                dicLoadHandle.Remove(fullPath);
                res = loadHandle.Result;
            }
            dicResources[fullPath] = res;
        }
        if (res == null)
        {
            res = dicResources[fullPath] as T;
        }
        return res;
    }

    public static T Instantiate<T>(T r, Transform parent = null) where T : Component
    {
        T res = GameObject.Instantiate(r);
        // SetParent keeps the world position; a null parent leaves the copy at the scene root.
        res.transform.SetParent(parent);
        return res;
    }

    public static async Task<T> Instantiate<T>(string name, string path, Transform parent = null) where T : Component
    {
        T res = default(T);

        if (dicResources.TryGetValue(name, out UnityEngine.Object old))
        {
            res = GameObject.Instantiate(old) as T;
        }
        else
        {
            res = await Load<T>(name, path, GameConfig.fileExtPrefabe);
            try
            {
                res = GameObject.Instantiate(res);

            }
            catch (System.Exception e)
            {
                // Logs the failing name before rethrowing, so the original exception still reaches
                // the caller.
                Debug.LogError(e.ToString() + "    name = " + name);
                throw;
            }
        }
        res.transform.SetParent(parent);
        return res;
    }
}
