/*
 * A generic view. InitView sets its name, creates its controller by reflection, binds UIItem
 * fields, finds the animation tools, adds a full-screen near-invisible mask and initialises the
 * controller. Opening activates the view, scales up the optional tranTwn child and plays the open
 * animation while the mask blocks input. Closing plays the close animation, then, after any delay,
 * deactivates the view, runs the stored callback once and notifies the controller. Views without
 * UIAnimationTools skip the animations and the mask.
 */
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// UI界面模型
/// </summary>
public class UIView<V, C> : UIViewBase
    where V : UIViewBase
    where C : UIControllerBase<V>
{
    public C ViewController { get; private set; }

    private V mView;

    protected UIAnimationTools _uiAnimationTools;

    private Action _closeCallBackEvent;

    protected Image picViewMask;

    protected Transform tranTwn;

    protected override void InitView()
    {
        // The runtime type's full name, the same key UIManager uses for its cache.
        ViewName = GetType().ToString();
        RectTransform = GetComponent<RectTransform>();

        CreateController();

        base.InitView();
        _uiAnimationTools = transform.GetComponent<UIAnimationTools>();
        CreateViewMask();

        mView = this as V;
        ViewController.OnViewInit(mView);

        tranTwn = transform.Find("tranTwn");
    }

    private void CreateViewMask()
    {
        // The mask is created only once per view.
        if (picViewMask == null)
        {
            picViewMask = new GameObject("picViewMask").AddComponent<Image>();
            picViewMask.transform.SetParent(transform);
            picViewMask.rectTransform.anchorMin= Vector2.zero;
            picViewMask.rectTransform.anchorMax = Vector2.one;
            picViewMask.rectTransform.sizeDelta= Vector2.zero;
            // The alpha of 1/255 keeps the mask almost invisible while the Image can still catch
            // clicks.
            picViewMask.color = new Color(255, 255, 255, 1f / 255);
        }
    }

    private void CreateController()
    {
        ViewController = Activator.CreateInstance(typeof(C)) as C;
    }

    public override void DoShow(bool isShow)
    {
        if (isShow)
        {
            DoOpen();
        }
        else
        {
            DoClose();
        }
    }

    public override void DoShow(bool isShow, Action closeCallBackEvent)
    {
        if (isShow)
        {
            DoOpen();
        }
        else
        {
            // Only a close stores the callback. DoShow(false) without one leaves any earlier
            // stored callback in place.
            _closeCallBackEvent = closeCallBackEvent;
            DoClose();
        }
    }

    private void DoOpen()
    {
        if (tranTwn != null)
        {
            tranTwn.localScale = Vector3.zero;
            // Scales the tranTwn child from zero to full size over 0.25 seconds.
            tranTwn.DOScale(1f, 0.25f);
        }

        OnOpen();
    }

    private void DoClose()
    {
        if (_uiAnimationTools!=null)
        {
            // The mask blocks input while the close animation plays.
            picViewMask.gameObject.SetActive(true);
            _uiAnimationTools.OnPlayCloseAnimatin(OnAnimationCloseStateEnter, OnAnimationCloseStateExit);
        }
        else
        {
            OnCloseEvent();
        }
    }

    protected virtual void OnOpen()
    {
        gameObject.SetActive(true);
        IsOpen = true;
        if (_uiAnimationTools != null)
        {
            // Input stays blocked until the open exit callback hides the mask.
            picViewMask.gameObject.SetActive(true);
            _uiAnimationTools.OnPlayOpenAnimatin(OnAnimationOpenStateEnter, OnAnimationOpenStateExit);
        }
        else
        {
            picViewMask.gameObject.SetActive(false);
        }

        ViewController.OnViewOpen();
    }

    protected virtual void OnAnimationOpenStateEnter()
    {
    }

    protected virtual void OnAnimationOpenStateExit()
    {
        picViewMask.gameObject.SetActive(false);
    }

    protected virtual void OnClose()
    {
        picViewMask.gameObject.SetActive(false);
        gameObject.SetActive(false);
        IsOpen = false;
        // The callback runs before the controller is told. Clearing it afterwards makes it run
        // once per close.
        _closeCallBackEvent?.Invoke();
        _closeCallBackEvent = null;
        ViewController.OnViewClose();
    }

    private async void OnCloseEvent()
    {
        if (DelayCloseTime > 0)
        {
            // Example: 0.5 seconds waits 500 ms; the view stays visible meanwhile. A view reopened or
            // destroyed during the wait is left as it is.
            IsOpen = false;
            await System.Threading.Tasks.Task.Delay((int)(DelayCloseTime*1000));
            if (IsOpen || this == null)
            {
                return;
            }
            OnClose();
        }
        else
        {
            OnClose();
        }
    }

    protected virtual void OnAnimationCloseStateEnter()
    {
    }

    protected virtual void OnAnimationCloseStateExit()
    {
        // Leaving the Close state finishes the close through the same path as a view without
        // animation.
        OnCloseEvent();
    }


    private void OnDestroy()
    {
        // The controller's destroy hook runs, and then both sides drop their references.
        ViewController.OnViewDestroy();
        ViewController = default(C);
    }
}
