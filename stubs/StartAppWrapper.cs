// Stand-in for the StartApp ad SDK (written here from its callers, not its code): there is no ad
// network here, so nothing is shown; it only notes that it was started and asked for a splash.
namespace StartApp {

	public static class StartAppWrapper {
		public static bool initialized;
		public static int splashRequests;

		public static void init () {
			initialized = true;
		}

		public static void showSplash () {
			splashRequests++;
		}
	}
}
