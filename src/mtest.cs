/// <summary>
/// Shared references between the scripts.
/// </summary>
public static class mtest {
	public static UI_shooter ui;
	public static multigame_shooter ml;
	public static Lang L;
}
