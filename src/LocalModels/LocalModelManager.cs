using System;
using System.Collections.Generic;
using LocalModels.Bean;
namespace LocalModels {
    /// <summary>
    /// Every row of one table, read from the text that DataModuleManger stored under the bean's
    /// file name.
    /// </summary>
    public class LocalModel<T> where T : LocalBean, new() {
        private readonly List<T> elements = new List<T>();

        public LocalModel(string text)
        {
            BeanBuilder builder = new T();
            foreach (string row in text.Split('\n'))
            {
                if (row.Trim().Length == 0) continue;
                LocalBean bean = builder.createBean();
                bean.read(row);
                elements.Add((T)bean);
            }
        }

        public IList<T> GetAllElements()
        {
            return elements;
        }
    }

    public class LocalModelManager {
        private readonly Dictionary<Type, object> models = new Dictionary<Type, object>();

        /// <summary>
        /// Each table is read once, on first use.
        /// </summary>
        private LocalModel<T> GetModel<T>() where T : LocalBean, new()
        {
            if (!models.TryGetValue(typeof(T), out object model))
            {
                model = new LocalModel<T>(DataModuleManger.getInstance.GetTextAssetData(new T().GetFilename()).text);
                models[typeof(T)] = model;
            }
            return (LocalModel<T>)model;
        }

        public LocalModel<Level_Item> GetLevel_ItemModelInstance() { return GetModel<Level_Item>(); }
        public LocalModel<Obs_Item> GetObs_ItemModelInstance() { return GetModel<Obs_Item>(); }
        public LocalModel<Package_Item> GetPackage_ItemModelInstance() { return GetModel<Package_Item>(); }
        public LocalModel<RandomWord_Item> GetRandomWord_ItemModelInstance() { return GetModel<RandomWord_Item>(); }
        public LocalModel<Skin_Item> GetSkin_ItemModelInstance() { return GetModel<Skin_Item>(); }
        public LocalModel<Thesaurus_Item> GetThesaurus_ItemModelInstance() { return GetModel<Thesaurus_Item>(); }
        public LocalModel<Item_Item> GetItem_ItemModelInstance() { return GetModel<Item_Item>(); }
        public LocalModel<Currency_Item> GetCurrency_ItemModelInstance() { return GetModel<Currency_Item>(); }
        public LocalModel<Actor_Item> GetActor_ItemModelInstance() { return GetModel<Actor_Item>(); }
    }
}
