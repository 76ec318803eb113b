// Stand-in for Mono.Android's java.io types (no Android runtime here): files on the host's file system.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Runtime;

namespace Java.IO {

	[Register ("java/io/Serializable", "", "Java.IO.ISerializableInvoker")]
	public interface ISerializable : IJavaObject {
	}

	[Register ("java/io/File", DoNotGenerateAcw=true)]
	public class File : Java.Lang.Object, ISerializable {
		readonly string path;

		public File (string pathname)
		{
			path = pathname ?? throw new ArgumentNullException (nameof (pathname));
		}

		protected File (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		public string Path => path;

		/// <summary>
		/// GetFullPath also resolves . and .. segments, which Java's getAbsolutePath leaves in
		/// place.
		/// </summary>
		public string AbsolutePath => path == null ? null : System.IO.Path.GetFullPath (path);

		public bool Exists () => System.IO.File.Exists (path) || Directory.Exists (path);

		public bool Mkdirs ()
		{
			if (Exists ())
				return false;
			Directory.CreateDirectory (path);
			return true;
		}

		public bool Delete ()
		{
			if (System.IO.File.Exists (path)) {
				System.IO.File.Delete (path);
				return true;
			}
			if (Directory.Exists (path) && !Directory.EnumerateFileSystemEntries (path).Any ()) {
				Directory.Delete (path);
				return true;
			}
			return false;
		}

		// null when this is not a directory, as in Java.
		public File [] ListFiles ()
		{
			if (!Directory.Exists (path))
				return null;
			return Directory.EnumerateFileSystemEntries (path).Select (p => new File (p)).ToArray ();
		}

		public override string ToString () => path;
	}

	[Register ("java/io/OutputStream", DoNotGenerateAcw=true)]
	public abstract class OutputStream : Java.Lang.Object {
		public abstract Task WriteAsync (byte [] buffer);
	}

	[Register ("java/io/FileOutputStream", DoNotGenerateAcw=true)]
	public class FileOutputStream : OutputStream {
		readonly FileStream stream;

		public FileOutputStream (File file)
		{
			stream = new FileStream (file.AbsolutePath, FileMode.Create, FileAccess.Write);
		}

		public override Task WriteAsync (byte [] buffer) => stream.WriteAsync (buffer, 0, buffer.Length);

		protected override void Dispose (bool disposing)
		{
			if (disposing)
				stream.Dispose ();
			base.Dispose (disposing);
		}
	}
}
