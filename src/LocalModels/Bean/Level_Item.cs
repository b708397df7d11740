/*
 * Holds one level record of ID, index, two prefab names and a word total, read from the table
 * named by data_file into a blank instance from createBean.
 */
using System;
using LocalModels.Bean;
namespace LocalModels.Bean {
    public class Level_Item : LocalBean {
        public int ID { get; set; }

        public int Index { get; set; }

        public string LvlPrefab { get; set; }

        public string RunwayPrefab { get; set; }

        public int WordTotal { get; set; }

        /// <summary>
        /// The reads take no position, so this order fixes the layout as int, int, string, string,
        /// int, and the method always reports success.
        /// </summary>
        protected override bool readImpl()
        {
            ID = readInt();
            Index = readInt();
            LvlPrefab = readLocalString();
            RunwayPrefab = readLocalString();
            WordTotal = readInt();
            return true;
        }

        public override LocalBean createBean()
        {
            return new  Level_Item();
        }
        public static readonly string data_file = "Level_Item";
        public override string GetFilename()
        {
            return data_file;
        }


    }
}
