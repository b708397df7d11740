/*
 * Holds the UI roots and camera, caches loaded views by name, and tracks which views are open.
 * DoOpen gets or loads a view and returns early if it is already open. For a mutex view, DoOpen
 * first closes the most recently opened mutex view and opens the new one in that close's callback.
 * LoadView instantiates the prefab under a parent, resets its transform and caches it. DoClose
 * plays the view's close and drops it from the open list once the close finishes.
 */
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// UI界面管理单例
/// </summary>
public class UIManager : SingleBase<UIManager>
{
    public RectTransform UIRoot
    {
        get;
        private set;
    }

    public RectTransform PopupRoot
    {
        get;
        private set;
    }

    public Camera UICamera
    {
        get;
        private set;
    }

    public Canvas ViewCanvaas
    {
        get;
        private set;
    }

    /// <summary>
    /// 当前加载的界面
    /// </summary>
    private Dictionary<string, UIViewBase> dicView = new Dictionary<string, UIViewBase>();

    
    private List<UIViewBase> listsOpenView = new List<UIViewBase>();

    /// <summary>
    /// Must run before any LoadView call without a parent, because UIRoot is the default parent.
    /// </summary>
    public void SetRoot(RectTransform root,RectTransform popupRoot)
    {
        UIRoot = root;
        PopupRoot = popupRoot;
        ViewCanvaas = root.GetComponent<Canvas>();
    }

    public void SetCamera(Camera uiCamera)
    {
        UICamera = uiCamera;
    }

    public async Task<T> DoOpen<T>()
        where T : UIViewBase
    {
        // The type's full name serves as the cache key and prefab name. It matches the ViewName
        // that UIView sets, which mutex closing relies on.
        string viewName = typeof(T).ToString();
        var view = await DoOpen(viewName);
        return view as T;
    }

    public async Task<UIViewBase> DoOpen(string viewName)
    {
        UIViewBase view = GetView(viewName);
        if (view == null)
        {
            view = await LoadView<UIViewBase>(viewName);
        }

        // An open view is returned as it is, without being reshown or moved to the front.
        if (listsOpenView.Contains(view))
        {
            return view;
        }
        if (view.IsMutex)
        {
            OpenMutexView(view);
        }
        else
        {
            OpenView(view);
        }

        return view;
    }

    public async Task<T> LoadView<T>(string viewName,Transform parent=null)
        where T : UIViewBase
    {
        // A cached view is returned whatever parent is passed. The as cast gives null if the
        // cached view is not a T.
        if (dicView.ContainsKey(viewName))
        {
            return dicView[viewName] as T;
        }

        var layoutParent = parent == null ? UIRoot : parent;
        var view= await ResourcesManager.Instantiate<T>(viewName, "Prefab/UI/View/", layoutParent);
        view.transform.localPosition = Vector3.zero;
        view.RectTransform.sizeDelta = Vector2.zero;
        view.transform.localRotation = Quaternion.identity;
        view.transform.localScale = Vector3.one;
        // Views are cached and never removed here, so each name is instantiated at most once.
        dicView[viewName] = view;
        return view;
    }

    private void OpenView(UIViewBase openView)
    {
        listsOpenView.Add(openView);
        openView.DoShow(true);
        // Moving to the last sibling draws the view above its siblings.
        openView.transform.SetAsLastSibling();
    }

    public void DoClose<T>(Action closeCallBack = null)
        where T : UIViewBase
    {
        string viewName = typeof(T).ToString();
        DoClose(viewName, closeCallBack);
    }

    public void DoClose(string viewName,Action closeCallBack = null)
    {
        UIViewBase view = GetView(viewName);

        if (view != null)
        {
            if (listsOpenView.Contains(view))
            {
                // The view leaves the open list only when its close finishes. Until then DoOpen
                // still treats it as open and returns it unchanged.
                view.DoShow(false, delegate
                {
                    listsOpenView.Remove(view);
                    closeCallBack?.Invoke();
                });
            }
            else
            {
                // Closing a loaded view that is not open throws. A name that was never loaded is
                // ignored.
                throw new Exception($"{viewName}不在当前打开的界面队列中");
            }
        }
    }


    private void OpenMutexView(UIViewBase openView)
    {
        UIViewBase closeView = null;
        //之前为打开状态的互斥界面 直接关闭
        for (int i = listsOpenView.Count - 1; i >= 0; i--)
        {
            if (listsOpenView[i].IsMutex)
            {
                closeView = listsOpenView[i];
                break;
            }
        }

        if (closeView != null)
        {
            // The new view opens only after the old one has finished closing.
            DoClose(closeView.ViewName, delegate {
              
                OpenView(openView);
            });
            return;
        }

        OpenView(openView);
    }

    private UIViewBase GetView(string viewName)
    {
        if (dicView.TryGetValue(viewName, out var view))
        {
            return view;
        }
        return null;
    }

    public T GetView<T>()
        where T : UIViewBase
    {
        string viewName = typeof(T).ToString();
        return GetView(viewName) as T;
    }
}
