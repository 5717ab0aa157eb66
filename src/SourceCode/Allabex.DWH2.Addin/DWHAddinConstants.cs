/*
 * Declares compile-time string constants for the add-in: its identifier, version strings, display
 * name, a short description, and the assembly file name tied to the service version.
 */
namespace Allabex.DWH2.Addin
{
	public class DWHAddinConstants
	{
		public const string ID = "DWH2";
		public const string VERSION = "20.2.39929.0";
		public const string NAME = "Проект-СМАРТ Про";
		public const string SHORT_DESCRIPTION = "Многомерный анализ финансовой и другой информации.";
		public const string WORK_SERVER_VERSION_FULL = "20.2.43852";
		public const string SERVICE_VERSION_FILE_NAME = "Allabex.DWH2.DomainObjects.dll";
		public const string APPLICATION_VERSION = "";
		public const string MINIMAL_COMPLEX_VERSION = "20.2.43852";
	}
}
