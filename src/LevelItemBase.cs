/*
 * Empty abstract MonoBehaviour base that LevelItem derives from.
 */
using UnityEngine;

public abstract class LevelItemBase : MonoBehaviour
{
   

}
