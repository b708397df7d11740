using LocalModels.Bean;
namespace LocalModels.Bean {
    public class Currency_Item : LocalBean {
        public int ID { get; set; }

        public string ItemName { get; set; }

        public string ItemIcon { get; set; }

        /// <summary>
        /// Reads follow the Currency_Item column order: ID, name, then the icon's sprite name.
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
            return new  Currency_Item();
        }
        public static readonly string data_file = "Currency_Item";
        public override string GetFilename()
        {
            return data_file;
        }


    }
}
