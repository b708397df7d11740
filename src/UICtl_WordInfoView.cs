/*
 * Declares no members beyond its base controller.
 */
using UnityEngine;

public class UICtl_WordInfoView : UIControllerBase<UIWordInfoView>
{
}
