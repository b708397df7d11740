/*
 * Marks a field for UIBase to fill with the component on the child object of the given name.
 */
using System;

/// <summary>
/// UI参数属性
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class UIItemAttribute : Attribute
{
    public string ItemName { get; set; }

    public UIItemAttribute(string _name)
    {
        ItemName = _name;
    }
}
