/*
 * Loads binary data tables and registers data modules. RegisterDataModule creates a
 * LocalModelManager and finds every LocalBean subclass in the loaded assemblies. It then loads
 * each table's ".bytes" TextAsset through Addressables, one after another, into dicData keyed by
 * short type name. Last, it instantiates every ModuleBase subclass and stores each in dmDic under
 * its GetName. GetDataModule reads dmDic through the singleton, so it can only find modules once
 * RegisterDataModule has finished.
 */
using LocalModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;

public class DataModuleManger : SingleBase<DataModuleManger>
{
    private Dictionary<string, ModuleBase> dmDic = new Dictionary<string, ModuleBase>();
    protected Dictionary<string, TextAsset> dicData = new Dictionary<string, TextAsset>();
    public static LocalModelManager localModelManager;
    public static int DataTotal;



    public TextAsset GetTextAssetData(string name)
    {
        // Throws KeyNotFoundException for a name not loaded by RegisterDataModule.
        return dicData[name];
    }

    public async System.Threading.Tasks.Task RegisterDataModule()
    {
        //加载二进制
        localModelManager = new LocalModelManager();

        Assembly[] listAssembly = AppDomain.CurrentDomain.GetAssemblies();

        List<Type> baseModuleTypeList = new List<Type>();

        Type baseType = typeof(LocalBean);

        foreach (Assembly assembly in listAssembly)
        {
            baseModuleTypeList.AddRange(assembly.GetTypes().Where(o => o.IsSubclassOf(baseType)).ToArray());
        }

        // Holds the number of table types found and is set before any load starts.
        DataTotal = baseModuleTypeList.Count;

        //加载实例数据
        int loadCount = 0;
        foreach (Type type in baseModuleTypeList)
        {

            // The address comes from the short type name, so type Foo loads
            // "Assets/ResourcesTemp/Pack/ExcelData/Foo.bytes". Types sharing a short name share
            // one address and one dicData key.
            TextAsset textAsset = await Addressables.LoadAssetAsync<TextAsset>("Assets/ResourcesTemp/Pack/ExcelData/" + type.Name + ".bytes").Task;
            //logic data
            dicData[type.Name] = textAsset;
            loadCount++;
        }

        //register module
        RegisterAll(listAssembly);

    }

    private void RegisterAll(Assembly[] listAssembly)
    {
        List<Type> baseModuleTypeList = new List<Type>();

        Type tModule = typeof(DataModuleBase<,>);

        Type baseType = typeof(ModuleBase);

        foreach (Assembly assembly in listAssembly)
        {
            // The open generic DataModuleBase<,> counts as a subclass of ModuleBase, but it cannot
            // be instantiated, so it is left out.
            baseModuleTypeList.AddRange(assembly.GetTypes().Where(o => o != tModule && o.IsSubclassOf(baseType)).ToArray());
        }

        foreach (Type type in baseModuleTypeList)
        {
            // Activator uses the parameterless constructor here.
            ModuleBase dm = Activator.CreateInstance(type) as ModuleBase;
            Register(dm);
        }
    }
   

    private void Register(ModuleBase module)
    {
        if (dmDic.ContainsKey(module.GetName()) && dmDic[module.GetName()] != null)//如果不同module 注册了相同名称数据模型 非常神奇的情况
        {
            // The module being replaced gets OnUnregister before the new one gets OnRegister.
            this.dmDic[module.GetName()].OnUnregister();
        }
        this.dmDic[module.GetName()] = module;
        module.OnRegister();
    }

    public void Unregister(ModuleBase dm)
    {
        if (dmDic.ContainsKey(dm.GetName()))
        {
            if (this.dmDic[dm.GetName()] != null)
            {
                this.dmDic[dm.GetName()].OnUnregister();
            }
            this.dmDic.Remove(dm.GetName());
        }
    }

    public void ClearAll()
    {
        foreach (KeyValuePair<string, ModuleBase> value in dmDic)
        {
            if (value.Value != null)
            {
                value.Value.OnUnregister();
            }
        }
        dmDic.Clear();
    }


    public static T GetDataModule<T>() where T : ModuleBase
    {
        string key = typeof(T).ToString();
        // The key is the full type name, which matches modules whose GetName returns
        // GetType().ToString(), such as DataModuleBase. An unregistered type gives null.
        return SingleBase<DataModuleManger>.getInstance.dmDic.ContainsKey(key) ? (T)SingleBase<DataModuleManger>.getInstance.dmDic[key] : default(T);
    }

}
