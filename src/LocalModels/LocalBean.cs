using LocalModels;
namespace LocalModels {
    /// <summary>
    /// One row of a data table. A table file holds one row a line, its cells split by tabs, and
    /// readImpl takes the cells in order through readInt and readLocalString.
    /// </summary>
    public abstract class LocalBean : BeanBuilder {
        private string[] cells;
        private int cellIndex;

        public bool read(string row)
        {
            cells = row.TrimEnd('\r').Split('\t');
            cellIndex = 0;
            return readImpl();
        }

        protected abstract bool readImpl();

        protected int readInt()
        {
            return int.Parse(readLocalString());
        }

        /// <summary>
        /// A row shorter than the bean reads "" for the missing cells.
        /// </summary>
        protected string readLocalString()
        {
            return cellIndex < cells.Length ? cells[cellIndex++] : "";
        }

        public abstract LocalBean createBean();
        public abstract string GetFilename();
    }
}
