/*
 * Describes one award category by an identifier, a description and a short name.
 */
namespace QuavaVan
{
	public class FistsAwardCategory
    {
        /// <summary>
        /// Only the two QRP values add a category suffix to an application header.
        /// </summary>
        public enum CategoryId
        {
            Any,
            QrpOneWay,
            QrpTwoWay,
        }

		public FistsAwardCategory.CategoryId Id;
		public string Description;
		public string ShortName;

        private FistsAwardCategory() {}

        public FistsAwardCategory(CategoryId id, string description, string shortName)
        {
            this.Id = id;
            this.Description = description;
            this.ShortName = shortName;
        }
    }
}
