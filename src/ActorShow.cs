/*
 * Drives a display copy of the character. While enabled it follows skin change events by loading
 * the skin texture and passing the id on to SkinMesh. ShowAnimation plays a state with random win
 * and fail variants.
 */
using UnityEngine;

public class ActorShow : MonoBehaviour
{
    public Animator Animator;
    public SkinnedMeshRenderer SkinnedMeshRenderer;
    public SkinMesh SkinMesh;
    private void OnEnable()
    {
        EventManager.ActionOnSkinChange += EventManagerOnActionOnSkinChange;
    }

    /// <summary>
    /// Skin ids missing from SkinDataModule are ignored. The texture is loaded from Texture/Skin/
    /// with a .png suffix and applied once the async load completes.
    /// </summary>
    public async void EventManagerOnActionOnSkinChange(int skinId)
    {
        var skinData = DataModuleManger.GetDataModule<SkinDataModule>().GetData(skinId);
        if (skinData != null)
        {
            var texture = await ResourcesManager.Load<Texture>(skinData.DataTemp.Texture, "Texture/Skin/", ".png");
            SkinnedMeshRenderer.material.mainTexture = texture;
            SkinMesh.EventManagerOnActionOnSkinChange(skinId);
        }
    }

    public void ShowAnimation(string animation)
    {
        // Integer Random.Range excludes the max, so WinIndex is 0 to 6 and FailIndex is 0 to 4.
        int winIndex = Random.Range(0, 7);
        int failIndex = Random.Range(0, 5);
        Animator.Play(animation);
        Animator.SetInteger("WinIndex", winIndex);
        Animator.SetInteger("FailIndex", failIndex);
        // Reapplies the equipped skin each time an animation is shown.
        EventManagerOnActionOnSkinChange(SingletonMono<GameManager>.Instance.PlayerInfo.EquipSkinId);
    }

    private void OnDisable()
    {
        EventManager.ActionOnSkinChange -= EventManagerOnActionOnSkinChange;
    }
}
