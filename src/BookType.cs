/// <summary>
/// The value is the shelf index cast by BookshelfMenu and the index into BookDetailsMenu.books.
/// </summary>
public enum BookType
{
	SafeWorkingProcedures = 0,
	EnvironmentalProcedures = 1,
	ShipCertificates = 3,
	PlayboyMegazine = 7
}
