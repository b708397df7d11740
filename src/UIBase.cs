/*
 * Base for UI components. On Awake it indexes every transform in its hierarchy by name. It then
 * fills each field marked with UIItem with the component of that field's type found on the child
 * of that name. GetChildElement reads the same index for manual lookups in subclasses.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Reflection;

public abstract class UIBase : MonoBehaviour
{
    /// <summary>
    /// The index is keyed by object name, and a later object of the same name in the depth-first
    /// walk replaces an earlier one.
    /// </summary>
    private Dictionary<string, Transform> objDic=new Dictionary<string, Transform>();

    protected void Awake()
    {
        InitView();
    }

    protected virtual void InitView()
    {
        // The index must be built first, because the field filling looks children up in it.
        CheckObjDic(transform);
        CheckUIItem();
    }

    protected virtual void OnEnable()
    {
        OnEnableRegsiterEvent();
    }

    protected virtual void OnDisable()
    {
        OnDisableUnRegisterEvent();
    }

    protected virtual void OnEnableRegsiterEvent()
    {
    }

    protected virtual void OnDisableUnRegisterEvent()
    {
    }

    protected void CheckUIItem()
    {
        try
        {
            Type type = GetType();
            Dictionary<string, FieldInfo> listInfo = new Dictionary<string, FieldInfo>();
            // Collects fields from the runtime type up through every base type, including private
            // ones. Because the map is keyed by name, a base-class field replaces a derived field
            // of the same name.
            GetAllFieldInfo(type, listInfo);

            foreach (var info in listInfo)
            {
                var attr = Attribute.GetCustomAttribute(info.Value, typeof(UIItemAttribute)) as UIItemAttribute;
                if (attr != null)
                {
                    var itemType = info.Value.FieldType;
                    // A missing child or missing component gives null, and the field is set to
                    // null without an error.
                    var item = GetChildElement(attr.ItemName, itemType);
                    info.Value.SetValue( this, item);
                }
            }
        }
        catch (System.Exception e)
        {
            // An exception stops the loop, so fields after the failing one are left unset and the
            // error is only logged.
            Debug.LogException(e);
        }
    }

    protected void CheckObjDic(Transform tran)
    {
        // The root itself is indexed too, so its own name can be looked up.
        objDic[tran.name] = tran;
        int childCount = tran.childCount;
        if (childCount == 0)
            return;

        for (int i = 0; i < childCount; i++)
        {
            CheckObjDic(tran.GetChild(i));
        }
    }

    private void GetAllFieldInfo(Type type, Dictionary<string, FieldInfo> listInfo)
    {
        if (listInfo == null)
        {
            listInfo = new Dictionary<string, FieldInfo>();
        }

        var listFileInfe = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        for (int i = 0; i < listFileInfe.Length; i++)
        {
            listInfo[listFileInfe[i].Name] = listFileInfe[i];
        }

        if (type.BaseType != null)
        {
            GetAllFieldInfo(type.BaseType, listInfo);
        }
    }

    protected Component GetChildElement(string cName, Type _type)
    {
        // An unknown name returns null instead of throwing.
        if (!objDic.ContainsKey(cName))
        {
            return null;
        }

        return objDic[cName].GetComponent(_type);
    }

    public T GetChildElement<T>(string cName) where T : Component
    {
        if (!objDic.ContainsKey(cName))
        {
            return null;
        }

        return objDic[cName].GetComponent<T>();
    }
}
