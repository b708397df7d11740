using System;

/// <summary>
/// 通用数据model
/// </summary>
public class DataModuleAttribute : Attribute  // 使用特性
{

}
