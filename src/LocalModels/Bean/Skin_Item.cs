/*
 * Holds one skin record of ID, icon, price, texture, function ID and function description, read
 * from the table named by data_file into a blank instance from createBean.
 */
using LocalModels.Bean;
namespace LocalModels.Bean {
    public class Skin_Item : LocalBean {
        public int ID { get; set; }

        public string Icon { get; set; }

        public int Price { get; set; }

        public string Texture { get; set; }

        public int FunctionId { get; set; }

        public string FunctionDes { get; set; }

        /// <summary>
        /// Fields alternate int and string in this exact sequence, so a new column needs its read
        /// placed at its matching position here.
        /// </summary>
        protected override bool readImpl()
        {
            ID = readInt();
            Icon = readLocalString();
            Price = readInt();
            Texture = readLocalString();
            FunctionId = readInt();
            FunctionDes = readLocalString();
            return true;
        }

        public override LocalBean createBean()
        {
            return new  Skin_Item();
        }
        public static readonly string data_file = "Skin_Item";
        public override string GetFilename()
        {
            return data_file;
        }


    }
}
