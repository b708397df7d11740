/*
 * Holds one record of an ID and an AddGold amount, read as two ints from the table named by
 * data_file into a blank instance made by createBean.
 */
using LocalModels.Bean;
namespace LocalModels.Bean {
    public class Obs_Item : LocalBean {
        public int ID { get; set; }

        public int AddGold { get; set; }

        protected override bool readImpl()
        {
            ID = readInt();
            AddGold = readInt();
            return true;
        }

        public override LocalBean createBean()
        {
            return new  Obs_Item();
        }
        public static readonly string data_file = "Obs_Item";
        public override string GetFilename()
        {
            return data_file;
        }


    }
}
