// Stand-in for the Dagger binding (no Android runtime here).
using Android.Runtime;

namespace Dagger.Internal {

	[Register ("dagger/internal/Factory", "", "Dagger.Internal.IFactoryInvoker")]
	public interface IFactory : Javax.Inject.IProvider {
	}
}
