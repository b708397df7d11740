using LocalModels.Bean;
namespace LocalModels.Bean {
    public class Item_Item : LocalBean {
        public int ID { get; set; }

        public string ItemName { get; set; }

        public string ItemIcon { get; set; }

        /// <summary>
        /// Reads follow the Item_Item column order: ID, name, then the icon's sprite name.
        /// </summary>
        protected override bool readImpl()
        {
            ID = readInt();
            ItemName = readLocalString();
            ItemIcon = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
            return new  Item_Item();
        }
        public static readonly string data_file = "Item_Item";
        public override string GetFilename()
        {
            return data_file;
        }


    }
}
