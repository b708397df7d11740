using LocalModels.Bean;
namespace LocalModels.Bean {
    public class Actor_Item : LocalBean {
        public int ID { get; set; }

        protected override bool readImpl()
        {
            ID = readInt();
            return true;
        }

        public override LocalBean createBean()
        {
            return new  Actor_Item();
        }
        public static readonly string data_file = "Actor_Item";
        public override string GetFilename()
        {
            return data_file;
        }


    }
}
