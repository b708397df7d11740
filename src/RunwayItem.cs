/*
 * One runway segment: its length and obstacles are set in the Inspector. Its world position can be
 * read and moved through Position and SetPosition.
 */
using System.Collections.Generic;
using UnityEngine;

public class RunwayItem : MonoBehaviour
{
    #region 字段

    [SerializeField]
    private float _Length;

    [SerializeField]
    private List<ObsBase> _ListObs = new List<ObsBase>();

    private Transform _Mesh;

    #endregion 字段

    #region 属性

    public float Length { get { return _Length; } }

    public List<ObsBase> ListObs { get { return _ListObs; } }


    public Vector3 Position
    {
        get { return transform.position; }
    }
    #endregion 属性

    #region 方法
    public void SetPosition(Vector3 pos)
    {
        this.transform.position = pos;
    }

    #endregion 方法
}
