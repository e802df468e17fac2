/// <summary>
/// Build flags. unlock marks everything as owned and stays off in every build.
/// </summary>
public static class MBuildParams {

	public static bool unlock = false;
}
