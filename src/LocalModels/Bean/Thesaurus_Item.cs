/*
 * Holds one word entry with its meaning and a FillWord string, read from the table named by
 * data_file into a blank instance from createBean.
 */
using LocalModels.Bean;
namespace LocalModels.Bean {
    public class Thesaurus_Item : LocalBean {
        public int ID { get; set; }

        public string Word { get; set; }

        public string Meaning { get; set; }

        public string FillWord { get; set; }

        /// <summary>
        /// One int then three strings, in record order; it always returns true, so it reports no
        /// read failure itself.
        /// </summary>
        protected override bool readImpl()
        {
            ID = readInt();
            Word = readLocalString();
            Meaning = readLocalString();
            FillWord = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
            return new  Thesaurus_Item();
        }
        public static readonly string data_file = "Thesaurus_Item";
        public override string GetFilename()
        {
            return data_file;
        }


    }
}
