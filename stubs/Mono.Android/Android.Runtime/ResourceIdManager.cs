// Stand-in for Mono.Android's ResourceIdManager (no Android build here): the app's Resource ids are
// hand-written constants, so there are no generated ids to update.
namespace Android.Runtime {

	public static class ResourceIdManager {
		public static void UpdateIdValues ()
		{
		}
	}
}
