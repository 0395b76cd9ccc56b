/// <summary>
/// The language table: w[language, group, entry], 1 - Russian, 2 - English.
/// </summary>
public struct Lang {
	public string[,,] w;
}
