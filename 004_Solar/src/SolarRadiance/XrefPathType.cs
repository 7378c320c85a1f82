/*
 * Three options for an xref path: relative, full or none.
 */
namespace SolarRadiance {
	public enum XrefPathType {
		Relative,
		Full,
		NoPath
	}
}
