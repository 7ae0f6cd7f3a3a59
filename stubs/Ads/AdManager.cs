// Stand-in for an ad service: AdManager remembers which object gets its callbacks; it shows no ads.
public static class AdManager
{
	public static string CallbackObjectName { get; private set; }

	public static void RegisterCallbacks(string objectName)
	{
		CallbackObjectName = objectName;
	}

	public static void UnRegisterCallbacks()
	{
		CallbackObjectName = null;
	}
}
