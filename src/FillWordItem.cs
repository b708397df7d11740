/*
 * Reveals a word label with a pop-in scale tween and hides it again whenever the object is
 * enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FillWordItem : MonoBehaviour
{
    [SerializeField]private Image picFillWord;
    [SerializeField]private Text lblWord;

    private void OnEnable()
    {
        lblWord.gameObject.SetActive(false);
    }

    public void DoFillWord(string word)
    {
        lblWord.text = word;
        // Starting from zero scale, the InBack tween grows the label to full size in 0.35 seconds.
        lblWord.transform.localScale = Vector3.zero;
        lblWord.gameObject.SetActive(true);
        lblWord.transform.DOScale(1,0.35f).SetEase(Ease.InBack);
    }
}
