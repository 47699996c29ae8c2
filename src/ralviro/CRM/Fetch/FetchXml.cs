/*
 * Holds a fetch query format string; the private constructor prevents instances, so only the
 * constant is used.
 */
namespace ralviro.CRM.Fetch
{
	public class FetchXml
	{
		private FetchXml()
		{
		}
		/// <summary>
		/// The placeholders take the entity name, an inner fragment, and an attribute matched by eq
		/// against a value.
		/// </summary>
		public const string Retrieve = "\r\n<fetch mapping=\"logical\" distinct=\"true\">\r\n\t<entity name=\"{0}\">\r\n      {1}\r\n\t\t<filter type=\"and\">\r\n\t\t\t<condition attribute=\"{2}\" operator=\"eq\" value=\"{3}\" />\r\n\t\t</filter>\r\n\t</entity>\r\n</fetch>";

	}
}
