/*
 * Holds one ID and Word pair, read from the table named by data_file into a blank instance made by
 * createBean.
 */
using LocalModels.Bean;
namespace LocalModels.Bean {
    public class RandomWord_Item : LocalBean {
        public int ID { get; set; }

        public string Word { get; set; }

        /// <summary>
        /// The reads follow record order, the int ID before the string Word, and always report
        /// success.
        /// </summary>
        protected override bool readImpl()
        {
            ID = readInt();
            Word = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
            return new  RandomWord_Item();
        }
        public static readonly string data_file = "RandomWord_Item";
        public override string GetFilename()
        {
            return data_file;
        }


    }
}
