/*
 * Holds one record of an ID plus PackageID and PackageNum, read from the table named by data_file
 * into a blank instance made by createBean.
 */
using LocalModels.Bean;
namespace LocalModels.Bean {
    public class Package_Item : LocalBean {
        public int ID { get; set; }

        public string PackageID { get; set; }

        public string PackageNum { get; set; }

        /// <summary>
        /// The layout is one int then two strings; both package fields stay text, so any numeric
        /// meaning is left to callers.
        /// </summary>
        protected override bool readImpl()
        {
            ID = readInt();
            PackageID = readLocalString();
            PackageNum = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
            return new  Package_Item();
        }
        public static readonly string data_file = "Package_Item";
        public override string GetFilename()
        {
            return data_file;
        }


    }
}
