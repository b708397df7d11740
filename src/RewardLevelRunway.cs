/*
 * A runway that also carries a character set in the Inspector, exposed as FillWord.
 */
using UnityEngine;

public class RewardLevelRunway : LevelRunway
{
    [SerializeField]
    private string _FillWord;
    public string FillWord { get { return _FillWord; } }
}
