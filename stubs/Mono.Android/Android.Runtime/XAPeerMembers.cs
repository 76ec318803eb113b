// Stand-in for Mono.Android's XAPeerMembers (no Android runtime here).
using System;
using Java.Interop;

namespace Android.Runtime {

	public class XAPeerMembers : JniPeerMembers {
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType)
		{
		}
	}
}
